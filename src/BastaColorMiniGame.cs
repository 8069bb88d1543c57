/*
 * Runs a colour puzzle in which each click steps one piece through the colour sprites. Each piece
 * matches child id of this transform and maleKuglice[id]. Once every piece shows its finalID,
 * clicking is shut off. Timed Invokes then close the front view, show the open box, and freeze it
 * after it falls.
 */
using UnityEngine;
using System.Collections.Generic;

public class BastaColorMiniGame : MonoBehaviour {

	public GameObject openBox, makaze, zbun;

	public BoxCollider background;

	/// <summary>
	/// finalID is the target colour index. step is the hint step marked done or not done as the
	/// piece reaches or leaves that colour.
	/// </summary>
	[System.Serializable]
	public class Piece {
		public int pieceID;
		public int finalID;
		public int step;
	}

	public List<Piece> pieces = new List<Piece>();

	public Sprite[] colors;

	public GameObject pointer;

	public GameObject[] maleKuglice;

	void Start () {
		HintWithAssets.instance.SetStepDone(12);
	}



	public void Click(int id){

		// The colour indices 6 and 7 are skipped. With 10 colours, index 5 goes to 8, and 9 wraps
		// to 0. With 8 or fewer colours, 5 goes to 8 and then wraps straight to 0.
		pieces[id].pieceID ++; 

		if(pieces[id].pieceID == 6)
			pieces[id].pieceID = 8;

		if(pieces[id].pieceID >= colors.Length)
			pieces[id].pieceID = 0;

		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.OKRETANJE_DUGMICA);

		if(pieces[id].pieceID == pieces[id].finalID){
			HintWithAssets.instance.SetStepDone(pieces[id].step);
			pointer.SetActive(false);
		}else{
			HintWithAssets.instance.SetStepNotDone(pieces[id].step);
		}

		// This relies on child order matching the pieces list.
		transform.GetChild(id).GetComponent<SpriteRenderer>().sprite = colors[pieces[id].pieceID];

		maleKuglice[id].GetComponent<SpriteRenderer>().sprite = colors[pieces[id].pieceID];

		CheckFinish();
	}

	void CheckFinish(){
		for(int i=0;i<pieces.Count;i++){
			if(pieces[i].pieceID != pieces[i].finalID)
				return;
		}
		Finish();

	}

	void Finish(){
		Debug.Log("<color=blue>All Done!</color>");
		HintWithAssets.instance.SetStepDone(0);
		HintWithAssets.instance.SetStepDone(1);
		HintWithAssets.instance.SetStepDone(2);
		// Later clicks are blocked by removing the piece colliders and the grandparent collider.
		transform.parent.parent.GetComponent<MiniGameContrloller>().DeactivateListenerOnClose(4);
		pointer.SetActive(false);
		Invoke("DelayFinish",1.3f);
		background.enabled = false;

		for(int i=0;i<transform.childCount;i++){
			if(transform.GetChild(i).GetComponent<BoxCollider>() != null)
				Destroy(transform.GetChild(i).GetComponent<BoxCollider>());
		}

		Destroy(transform.parent.parent.GetComponent<BoxCollider>());

		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
	}

	void DelayFinish(){
		transform.parent.GetComponent<SetAnimationBool>().setBoolFalse("Front");
		// Total delays from finishing: the box appears at 2.3 s, its collider is back at 2.8 s and
		// it freezes at 3.1 s.
		Invoke("OpenBoxDelay",1f);
	}

	void OpenBoxDelay(){
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.OTVARANJE_RAZVODNE_KUTIJE);
		Invoke("DisableConstantForce",0.8f);
		Invoke("EnableCollider",0.5f);
		openBox.SetActive(true);
		// The collider stays off for 0.5 s so the falling box can't be clicked.
		openBox.GetComponent<BoxCollider>().enabled = false;
		background.enabled = true;
	}

	void EnableCollider(){
		openBox.GetComponent<BoxCollider>().enabled = true;
	}

	void DisableConstantForce(){
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PLOCICE_GRESKA_RESTART);
		openBox.GetComponent<ConstantForce>().enabled = false;
		openBox.GetComponent<Rigidbody>().useGravity = false;
		openBox.GetComponent<Rigidbody>().isKinematic = true;
	}
}
