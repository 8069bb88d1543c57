/*
 * Wraps UnityEngine.PlayerPrefs and keeps a static index of every key set through it, each with a
 * type code: 1 for float, 2 for int, 3 for string. The class name hides Unity's own type, so calls
 * to Unity's store are fully qualified. The index is kept in the store as entries "LISTA0",
 * "LISTA1" and so on, each holding "key###code". For example, int key "progress" is stored as
 * "progress###2". UcitajListu rebuilds the list from those entries, and SacuvajCeluListu writes it
 * back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerPrefs : MonoBehaviour {

	public static List<PrefsPodatak> listaItemaPrefs =  new List<PrefsPodatak>();




	public static void UcitajListu(){

		// Reading stops at the first missing index. Entries after a gap are never loaded.
		listaItemaPrefs.RemoveRange(0,listaItemaPrefs.Count);

		int j=0;

		while(HasKey("LISTA"+j)==true){

			string vrednost = UnityEngine.PlayerPrefs.GetString("LISTA"+j);

			string[] pod=vrednost.Split(new string[]{"###"}, StringSplitOptions.None);

			PrefsPodatak p=new PrefsPodatak();
			// This throws if an entry lacks "###" or the text after it is not an integer.
			p.tip=int.Parse(pod[1]);
			p.key=pod[0];

			listaItemaPrefs.Add(p);
			j++;
		}	

	}

	public static void SacuvajCeluListu(){

		for(int i=0;i<listaItemaPrefs.Count;i++){

			// Item i is written to entry "LISTA"+i, so list order fixes the entry numbers.
			UnityEngine.PlayerPrefs.SetString("LISTA"+i, listaItemaPrefs[i].key+"###"+listaItemaPrefs[i].tip);

		}
	}

	public static void Save(){
		UnityEngine.PlayerPrefs.Save();
	}

	/// <summary>
	/// This is a linear scan of the whole list by key.
	/// </summary>
	public static bool ProveriKljuc(string kljuc){
		bool pom=false;


		for(int i=0;i<listaItemaPrefs.Count;i++){

			if(listaItemaPrefs[i].key == kljuc){
				pom = true;
			}
		}

		return pom;
	}

	public static void SetFloat(string key, float value){

		PrefsPodatak p=new PrefsPodatak();
		p.tip=1;
		p.key=key;

		// A key is indexed only once, so its first type code stays even if it is later set with
		// another type.
		if(ProveriKljuc(key)==false){
			listaItemaPrefs.Add(p);
		}

		UnityEngine.PlayerPrefs.SetFloat(key, value);

	}

	public static void SetInt(string key, int value){

		PrefsPodatak p=new PrefsPodatak();
		p.tip=2;
		p.key=key;

		if(ProveriKljuc(key)==false){
			listaItemaPrefs.Add(p);
		}
		UnityEngine.PlayerPrefs.SetInt(key, value);

	}

	public static void SetString(string key, string value){

		PrefsPodatak p=new PrefsPodatak();
		p.tip=3;
		p.key=key;

		if(ProveriKljuc(key)==false){
			listaItemaPrefs.Add(p);
		}

		UnityEngine.PlayerPrefs.SetString(key, value);

	}



	public static void StampajListu(){
		for(int i=0;i<listaItemaPrefs.Count;i++){
		}
	}


	public static float GetFloat(string key){
		return UnityEngine.PlayerPrefs.GetFloat(key);
	}

	public static int GetInt(string key){
		return UnityEngine.PlayerPrefs.GetInt(key);
	}

	public static string GetString(string key){
		return UnityEngine.PlayerPrefs.GetString(key);
	}



	public static float GetFloat(string key, float value){
		return UnityEngine.PlayerPrefs.GetFloat(key, value);
	}

	public static int GetInt(string key, int value){
		return UnityEngine.PlayerPrefs.GetInt(key, value);
	}

	public static string GetString(string key, string value){
		return UnityEngine.PlayerPrefs.GetString(key, value);
	}



	public static bool HasKey(string key){
		return UnityEngine.PlayerPrefs.HasKey(key);
	}

	public static void DeleteKey(string key){

		UnityEngine.PlayerPrefs.DeleteKey(key);
	}

	public static void DeleteAll(){

		Debug.Log(" >>>>>>>>> PLAYER_PREFS = Lista DeleteAll");

		// Only indexed keys and their LISTA entries are deleted. Keys set straight on Unity's
		// store stay.
		for(int i=0;i<listaItemaPrefs.Count;i++){
			UnityEngine.PlayerPrefs.DeleteKey(listaItemaPrefs[i].key);
			DeleteKey("LISTA"+i);
		}

		listaItemaPrefs.Clear();
	}
}
