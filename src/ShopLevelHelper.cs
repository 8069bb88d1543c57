/*
 * Switches the shop to its coins tab on request. UpaliZaCoins only sets a flag, and the next
 * Update of an active, enabled object clears it and runs PalimZaCoins. PalimZaCoins hides tab_1
 * and shows tabs 2 and 3, shows only glavni_tab_1, and shows only the coins panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopLevelHelper : MonoBehaviour {

    public static ShopLevelHelper instance;
    public GameObject tab_1;
    public GameObject tab_2;
    public GameObject tab_3;
    public GameObject glavni_tab_1;
    public GameObject glavni_tab_2;
    public GameObject glavni_tab_3;

    public GameObject coins;
    public GameObject hints;
    public GameObject skips;

    private bool upaliZaCoins = false;

    /// <summary>
    /// Runs whenever Unity constructs the component, so instance points at the most recently
    /// constructed one.
    /// </summary>
    public ShopLevelHelper(){
        instance = this;
    }

	// Update is called once per frame
	void Update () {
		if (upaliZaCoins)
        {
            upaliZaCoins = false;
            PalimZaCoins();
        }
	}

    public void UpaliZaCoins()
    {
        upaliZaCoins = true;
    }

    private void PalimZaCoins()
    {
        tab_1.SetActive(false);
        tab_2.SetActive(true);
        tab_3.SetActive(true);

        glavni_tab_1.SetActive(true);
        glavni_tab_2.SetActive(false);
        glavni_tab_3.SetActive(false);

        coins.SetActive(true);
        hints.SetActive(false);
        skips.SetActive(false);
    }
}
