/*
 * Moves the arrow along its local right axis while canGo is set. On each trigger contact it stops
 * at a wall, sticks into the wood wall, or cuts the rope and releases it.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

	public bool canGo;
	public Crossbow cb;

	public GameObject wallWood;

	void Update(){
		if(canGo){
			// The speed is 30 world units per second and does not depend on frame rate.
			transform.position += transform.right * Time.deltaTime * 30;
		}
	}

	public void Fire(){
		canGo = true;
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ISPALJIVANJE_STRELE);
		// The fade and destroy run 1.3 s after firing, even if the arrow has already stopped or is
		// stuck in the wood.
		Invoke("Delay",1.3f);
	}

	void Delay(){
		GetComponent<FadeInSprite>().FadeOut();
		Destroy(gameObject, 1);
	}

	void OnTriggerEnter(Collider col){
		if(col.name.Equals("wall")){
			canGo = false;
		}

		if(col.name.Equals("wallWood")){
			canGo = false;
			Debug.Log("Wall wood");
			// Parenting to the wood wall makes the stuck arrow follow that wall while it moves.
			transform.parent = wallWood.transform;
		}

		if(col.name.Equals("Rope")){
			cb.ClearWalls();
			col.enabled = false;
			AssetBar.instance.RemoveFromAssets(AssetBar.instance.assets[4]);
			HintWithAssets.instance.SetStepDone(38);
			HintWithAssets.instance.SetStepDone(39);
			// Turning on gravity, turning off kinematic and enabling the constant force lets
			// physics drop the rope.
			col.GetComponent<Rigidbody>().useGravity = true;
			col.GetComponent<Rigidbody>().isKinematic = false;
			col.GetComponent<ConstantForce>().enabled = true;
			Invoke("DelaySound", 0.6f);
		}

	}

	void DelaySound(){
		SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.STAVLJANJE_CEVI_NA_USISIVAC);
	}
}
