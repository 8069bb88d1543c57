/*
 * Serializable record of a key string and an integer tip, editable in the inspector.
 */
using UnityEngine;


[System.Serializable]
public class PrefsPodatak {
    public string key;
    public int tip;


}
