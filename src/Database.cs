using UnityEngine;

/// <summary>
/// Player counts per level and score range, used to rank a score. The score server that filled
/// them is not rebuilt: a count is read from PlayerPrefs under "levelKey_rangeKey", and is 0 when
/// nothing is stored.
/// </summary>
public class Database : MonoBehaviour {

	public static Database instance;

	void Awake() {
		instance = this;
	}

	public int GetDatabase(string levelKey, string rangeKey) {
		return PlayerPrefs.GetInt(levelKey + "_" + rangeKey, 0);
	}
}
