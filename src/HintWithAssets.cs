using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The hint steps of a level, on the level's root object. A hint plays the first step not done;
/// it ends when that step is done or when bc closes it.
/// </summary>
public class HintWithAssets : MonoBehaviour {

	public static HintWithAssets instance;
	/// <summary>
	/// The step whose hint is showing, -1 when none.
	/// </summary>
	public static int hintPlaying = -1;
	public static int currentStep;
	public static Button useHintBtn;

	public UnityEvent[] steps;
	public bool[] stepsDone;
	public UnityEvent doAtTheStart;
	public bool playHint, tutorial, allDone, playToastMsg, pointerAtEnd, replayHintUsed;
	public BackButton bc;

	void Awake () {
		instance = this;
		hintPlaying = -1;
		stepsDone = new bool[steps.Length];
		useHintBtn = LevelController.instance.useHintBtn;
	}

	void Start () {
		if (bc != null)
			bc.GetComponent<Button>().onClick.AddListener(EndHint);
	}

	void EndHint () {
		playHint = false;
		hintPlaying = -1;
	}

	public void SetStepDone (int i) {
		stepsDone[i] = true;
		allDone = System.Array.IndexOf(stepsDone, false) < 0;
		if (i == hintPlaying)
			EndHint();
	}

	public void SetStepNotDone (int i) {
		stepsDone[i] = false;
		allDone = false;
	}

	public void SetDoneExceptLast () {
		for (int i = 0; i < steps.Length - 1; i++)
			SetStepDone(i);
		SetStepNotDone(steps.Length - 1);
	}

	/// <summary>
	/// Plays the first step not done; with every step done, the last step is played again.
	/// </summary>
	public void PlayHint () {
		int i = System.Array.IndexOf(stepsDone, false);
		if (i < 0) {
			i = steps.Length - 1;
			replayHintUsed = true;
		}
		playHint = true;
		hintPlaying = i;
		currentStep = i;
		steps[i].Invoke();
	}

	public void SetSkipBtnInteractive (bool interactable) {
		LevelController.instance.useSkipBtn.interactable = interactable;
	}
}
