/*
 * Fills the save and load slot widgets of both the start screen and the in-level menu from
 * PlayerPrefs. Other code reaches it through the static instance set in Awake; ClockMath, for one,
 * checks its children. The same slot data is pushed into all four arrays, so the two menus always
 * show identical slots.
 */
using System.Collections.Generic;
using UnityEngine;

//Oduzima primarni setujuci deo saveLoad menija
public class LoadingScreenHelper : MonoBehaviour
{
    /// <summary>
    /// All four arrays are walked with the length of saveSlotsStartSettings as the bound, so each
    /// must be at least that long.
    /// </summary>
    public SaveLoadSlot[] saveSlotsStartSettings;
    public SaveLoadSlot[] loadSlotsStartSettings;

    public SaveLoadSlot[] saveSlotsLevelSettings;
    public SaveLoadSlot[] loadSlotsLevelSettings;

    public static LoadingScreenHelper instance;

    private void Awake()
    {
        instance = this;
    }


    /// <summary>
    /// slotList holds slot numbers as strings starting at "1", and slot i maps to array index i-1.
    /// Example with three slots and a list of {"2"}: index 1 is filled from keys ending in 2, while
    /// indexes 0 and 2 are marked empty. Missing keys read as empty strings.
    /// </summary>
    public void SetujSlotoveZaSaveLoad(List<string> slotList)
    {
        for (int i = 1; i <= saveSlotsStartSettings.Length; i++)
        {
            //Start screen SaveLoad
            if (slotList.Contains(i.ToString()))
            {
                // Six values are read per slot, each key being a fixed prefix with the slot number
                // appended.
                saveSlotsStartSettings[i - 1].SetData(
                PlayerPrefs.GetString("imeUredjaja" + i),
                PlayerPrefs.GetString("VremeCuvanja" + i),
                PlayerPrefs.GetString("TrenutniLevelZaLoadSave" + i),
                PlayerPrefs.GetString("brojKoinaZaLoadSave" + i),
                PlayerPrefs.GetString("brojHintovaZaLoadSave" + i),
                PlayerPrefs.GetString("brojSkipovaZaLoadSave" + i)
                );
                loadSlotsStartSettings[i - 1].SetData(
                    PlayerPrefs.GetString("imeUredjaja" + i),
                    PlayerPrefs.GetString("VremeCuvanja" + i),
                    PlayerPrefs.GetString("TrenutniLevelZaLoadSave" + i),
                    PlayerPrefs.GetString("brojKoinaZaLoadSave" + i),
                    PlayerPrefs.GetString("brojHintovaZaLoadSave" + i),
                    PlayerPrefs.GetString("brojSkipovaZaLoadSave" + i)
                );

                //Level SaveLoad
                saveSlotsLevelSettings[i - 1].SetData(
                PlayerPrefs.GetString("imeUredjaja" + i),
                PlayerPrefs.GetString("VremeCuvanja" + i),
                PlayerPrefs.GetString("TrenutniLevelZaLoadSave" + i),
                PlayerPrefs.GetString("brojKoinaZaLoadSave" + i),
                PlayerPrefs.GetString("brojHintovaZaLoadSave" + i),
                PlayerPrefs.GetString("brojSkipovaZaLoadSave" + i)
                );
                loadSlotsLevelSettings[i - 1].SetData(
                    PlayerPrefs.GetString("imeUredjaja" + i),
                    PlayerPrefs.GetString("VremeCuvanja" + i),
                    PlayerPrefs.GetString("TrenutniLevelZaLoadSave" + i),
                    PlayerPrefs.GetString("brojKoinaZaLoadSave" + i),
                    PlayerPrefs.GetString("brojHintovaZaLoadSave" + i),
                    PlayerPrefs.GetString("brojSkipovaZaLoadSave" + i)
                );
            }
            else
            {
                saveSlotsStartSettings[i - 1].SetEmpty(true);
                loadSlotsStartSettings[i - 1].SetEmpty(true);

                saveSlotsLevelSettings[i - 1].SetEmpty(true);
                loadSlotsLevelSettings[i - 1].SetEmpty(true);
            }
        }
    }

    /// <summary>
    /// Marks every slot in all four arrays empty without reading PlayerPrefs.
    /// </summary>
    public void SetAllEmpty()
    {
        for (int i = 1; i <= saveSlotsStartSettings.Length; i++)
        {
            saveSlotsStartSettings[i - 1].SetEmpty(true);
            loadSlotsStartSettings[i - 1].SetEmpty(true);

            saveSlotsLevelSettings[i - 1].SetEmpty(true);
            loadSlotsLevelSettings[i - 1].SetEmpty(true);
        }
    }
}
