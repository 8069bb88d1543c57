/*
 * Holds inspector references to the settings and cloud-disabled dialogs, to object groups to
 * enable or disable, and to the no-connection screen.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.SocialPlatforms;

public class SaveLoadCloudHelper : MonoBehaviour {

	public GameObject settingsDialog;
	public GameObject cloudDisabledDialog;
	public GameObject[] toEnable;
	public GameObject[] toDisable;

	public NoConnectionShop ncs;

	public string fromWhere;

	public GameObject noConnectionScreen;

	void OnEnable(){
	}

	public void CloudDisabledDialog(){
	}

	public void CheckSaveLoad(bool save){
	}
}
