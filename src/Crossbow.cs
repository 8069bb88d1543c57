/*
 * ClearWalls deactivates every object listed in walls, with no way back here.
 */
using UnityEngine;

public class Crossbow : MonoBehaviour {

	public GameObject[] walls;

	public void ClearWalls () {
		foreach (GameObject w in walls)
			w.SetActive(false);
	}
}
