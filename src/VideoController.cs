using UnityEngine;

/// <summary>
/// Bridge to the rewarded-video ad network. No ad network is rebuilt here, so no video ad is ever
/// ready.
/// </summary>
public class VideoController : MonoBehaviour {

	public static VideoController videoController;

	void Awake() {
		videoController = this;
	}

	public bool AreVideoAdsReady() {
		return false;
	}
}
