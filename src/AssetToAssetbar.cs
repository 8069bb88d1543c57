using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A collectable object in the scene; its entry in AssetBar.assets has the same index as it has in
/// AssetBar.assetsOnScene.
/// </summary>
public class AssetToAssetbar : MonoBehaviour {

	public void AddToAssetAnimStart () {
		GameObject slot = AssetBar.instance.assets[System.Array.IndexOf(AssetBar.instance.assetsOnScene, gameObject)];
		slot.GetComponent<Image>().enabled = true;
		slot.transform.GetChild(0).gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
}
