using UnityEngine;

namespace BelrirenGames {

	/// <summary>
	/// The quit dialog of the back button; enabledDialog says whether it may open.
	/// </summary>
	public class BackQuitGame : MonoBehaviour {

		public static bool enabledDialog;
	}
}
