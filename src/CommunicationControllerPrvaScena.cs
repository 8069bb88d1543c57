/*
 * Receives purchase and interstitial callbacks as strings. It adds coins to the long value stored
 * under "coins" in PlayerPrefsX and updates the static interstitial flag on
 * CommunicationController.
 */
using System;
using UnityEngine;

public class CommunicationControllerPrvaScena : MonoBehaviour
{
	public void ConsumableInAppBought(string in_app_id)
	{
		Debug.Log("InApp uspesna kupovina coins u prvoj sceni id=" + in_app_id);
		string quantity = PlayerPrefsX.GetLong("coins", 0L).ToString();
		// The three package groups also set package_bought to 1 and add 3000, 8500 or 20000 coins.
		// doubleCoins adds 40000 without setting package_bought, and unknown ids change nothing.
		switch (in_app_id)
		{
			case "paket1":
			case "paket_special":
			case "paket1_old":
				PlayerPrefs.SetInt("package_bought", 1);
				CoinsPlus(3000);
				break;
			case "paket2":
			case "paket2_old":
			case "paket2_special_old":
				PlayerPrefs.SetInt("package_bought", 1);
				CoinsPlus(8500);
				break;
			case "paket3":
			case "paket_special_1":
			case "paket3_old":
				PlayerPrefs.SetInt("package_bought", 1);
				CoinsPlus(20000);
				break;
			case "doubleCoins":
				CoinsPlus(40000);
				break;
		}
	}

	public void LogPurchasedToFirebase(string title, string[] param)
	{
	}

	public void CoinsPlus(int numOfCoins)
	{
		long coins = PlayerPrefsX.GetLong("coins", 0L);
		// The int is widened to long before adding; for example, 9000 stored plus 3000 saves
		// 12000.
		coins += numOfCoins;
		PlayerPrefsX.SetLong("coins", coins);
	}

	public void SetInterstitialDostupan(string arg)
	{
		Debug.Log("interstitial_log - UNITY SetInterstitialDostupan prva scena primio " + arg);
		// Any argument that starts with a lowercase "t", such as "true", sets the flag; any other
		// argument clears it.
		CommunicationController.interstitialDostupan = arg.StartsWith("t");
	}
}
