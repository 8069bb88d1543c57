/*
 * Drives one save or load slot in the slot list. SetEmpty and SetData switch and fill fixed child
 * objects: child 1 is the empty label, children 2 and 3 hold the device and time, and child 5
 * holds the stats. Saving or loading first stores this slot's id in
 * CommunicationController.slotID. An empty slot saves straight away, while a filled one asks to
 * overwrite. The pending-save flag is static, so one slot's success dialog follows a save started
 * from any slot.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;



using UnityEngine.SocialPlatforms;


public class SaveLoadSlot : MonoBehaviour {

	public GameObject progressSyncDialog;
	public GameObject overwriteDialog;
	public GameObject successfullySavedDialog;
	public GameObject loadConfirmDialog;

	public int id;
	bool empty;

	public Button closeBtn;
	public Button overwriteBtn;
	public Button overwriteBtnNO;
	public Button loadBtn;

	public static SaveLoadSlot currentSaveSlot;

	public static string empty_slot;

	public void SetEmpty(bool empty){
		this.empty = empty;
		transform.GetChild(1).gameObject.SetActive(empty);
		transform.GetChild(2).gameObject.SetActive(!empty);
		transform.GetChild(3).gameObject.SetActive(!empty);
		transform.GetChild(5).gameObject.SetActive(!empty);

		// The empty label always shows the shared static empty_slot text.
		transform.GetChild (1).GetComponent<Text> ().text = CheckAutosaveName();
	}

	public void SetData(string uredjaj, string vreme, string level, string coin, string hintovi, string skipovi){
		SetEmpty(false);

		// For "Autosave", child 2 keeps its previous text.
		if(uredjaj != "Autosave"){
			transform.GetChild(2).GetComponent<Text>().text =uredjaj;
		}
		transform.GetChild(3).GetComponent<Text>().text =vreme;
		// Child 5's children 7 to 10 hold the level, coin, hint and skip texts.
		transform.GetChild(5).GetChild(7).GetComponent<Text>().text = level;
		transform.GetChild(5).GetChild(8).GetComponent<Text>().text = coin;
		transform.GetChild(5).GetChild(9).GetComponent<Text>().text = hintovi;
		transform.GetChild(5).GetChild(10).GetComponent<Text>().text = skipovi;

	}

	public string CheckAutosaveName(){
		return empty_slot;
	}

	public void SaveOnSlot(){

		currentSaveSlot = this;
		Debug.Log("SAVE on sloter");

		if(empty){
			CommunicationController.slotID = id;
			SetWaitforSuccessfulSave(true);
			CommunicationController.communicationController.SaveOnGPService();
			Debug.Log("SAVE on sloter2");
		}else{
			CommunicationController.slotID = id;
			overwriteDialog.SetActive(true);
			progressSyncDialog.SetActive(false);
		}
	}

	public void SetButtonInteractable(bool interactable){
		closeBtn.interactable = interactable;
		overwriteBtn.interactable = interactable;
		overwriteBtnNO.interactable = interactable;
		loadBtn.interactable = interactable;
	}

	/// <summary>
	/// Being static, the flag set by one slot is cleared by whichever slot's WaitForSuccessfulSave
	/// runs first.
	/// </summary>
	static bool waitForSuccessfulSave;

	public void SetWaitforSuccessfulSave(bool wait){
		waitForSuccessfulSave = wait;
	}

	public void WaitForSuccessfulSave(){
		if(waitForSuccessfulSave){
			waitForSuccessfulSave = false;
			successfullySavedDialog.SetActive(true);
			progressSyncDialog.SetActive(false);
			overwriteDialog.SetActive(false);
		}
		// The buttons are re-enabled even when no save was pending.
		SetButtonInteractable(true);
	}

	public void LoadSlot(){
		// Empty slots ignore load clicks.
		if(!empty){
			CommunicationController.slotID = id;
			loadConfirmDialog.SetActive(true);
			progressSyncDialog.SetActive(false);
		}
	}
}
