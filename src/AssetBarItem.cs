using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item in its slot of the asset bar; the slot's child 1, if any, is the highlight,
/// seen at full alpha.
/// </summary>
public class AssetBarItem : MonoBehaviour {

	public void Select () {
		if (AssetBar.selected != null)
			AssetBar.selected.GetComponent<AssetBarItem>().TurnOffBackgroundColor();
		AssetBar.selected = gameObject;
		SetHighlight(1);
	}

	public void Deactivate () {
		if (AssetBar.selected == gameObject)
			AssetBar.selected = null;
		TurnOffBackgroundColor();
	}

	public void TurnOffBackgroundColor () {
		SetHighlight(0);
	}

	void SetHighlight (float alpha) {
		if (transform.parent.childCount < 2)
			return;
		Image highlight = transform.parent.GetChild(1).GetComponent<Image>();
		Color c = highlight.color;
		c.a = alpha;
		highlight.color = c;
	}
}
