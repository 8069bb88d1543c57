using UnityEngine;

namespace BelrirenGames {

	/// <summary>
	/// Values set by the remote config service, which is not rebuilt: each keeps its default.
	/// </summary>
	public class GradientValues : MonoBehaviour {

		public static string random_double_first_four_levels = "0";
	}
}
