using UnityEngine;

/// <summary>
/// The hint icon of the level UI, shown over the hint button.
/// </summary>
public class HintBtnHelper : MonoBehaviour {

	public void PointTo () {
		transform.position = LevelController.instance.hintBtn.transform.position;
	}
}
