using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level play order: raspored[index] is the level ID played at that index. The order is
/// saved as "novi_raspored_nivoa"; a missing order, or one of another length, is replaced by
/// PlayerPrefsController.raspored. Next and previous wrap around the ends of the order.
/// </summary>
public class RasporedNivoa : MonoBehaviour {

	public static RasporedNivoa instance;

	public int ukupnoNivoa;
	public bool rasporedUcitan = false;
	int[] raspored;

	void Awake() {
		instance = this;
	}

	public void FixLevels() {
		raspored = PlayerPrefsX.GetIntArray("novi_raspored_nivoa");
		if (raspored.Length != PlayerPrefsController.raspored.Length) {
			raspored = PlayerPrefsController.raspored;
			PlayerPrefsX.SetIntArray("novi_raspored_nivoa", raspored);
		}
		ukupnoNivoa = raspored.Length;
		rasporedUcitan = true;
	}

	public int UzmiIDPoIndexu(int index) {
		return raspored[index];
	}

	/// <summary>
	/// -1 when the ID is not in the order.
	/// </summary>
	public int UzmiIndexPoID(int id) {
		return System.Array.IndexOf(raspored, id);
	}

	public int UzmiSledeci(int id) {
		return raspored[(UzmiIndexPoID(id) + 1) % ukupnoNivoa];
	}

	public int GetPreviousOne(int id) {
		return raspored[(UzmiIndexPoID(id) - 1 + ukupnoNivoa) % ukupnoNivoa];
	}

	/// <summary>
	/// Scene 2 is the game scene, the one SaveLoadControll also opens after a load.
	/// </summary>
	public void ReturnToMainScene() {
		SceneManager.LoadScene(2);
	}
}
