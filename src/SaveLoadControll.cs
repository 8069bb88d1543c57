/*
 * Keeps one persistent instance that saves and restores the indexed preferences. SaveGame and
 * GetPlayerData walk the stored LISTA entries, copy each value into typed key/value lists in
 * PlayerPrefsData, and serialize that with BinaryFormatter, either to a slot file or to bytes.
 * LoadGame and SetPlayerData deserialize through PlayerPrefsDataBinder. The restore coroutines
 * then wipe the indexed keys and write every saved key back through the wrapper, which indexes it
 * again. The list is written out on pause and quit, and read back on start and resume.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.IO;
using UnityEngine.SceneManagement;


using System;
using System.Linq;
using System.Text;

using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;



using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;


public class SaveLoadControll : MonoBehaviour {


	/// <summary>
	/// The array is indexed by Month-1, so March gives "03".
	/// </summary>
	string[] meseci = new string[] { "01", "02","03","04","05","06","07","08","09","10", "11", "12" };
	string fileName = "";

	public static SaveLoadControll control;

	private string steamID; 

	/// <summary>
	/// Each value type has parallel key and value lists. The count fields are set to the list
	/// counts before serializing and bound the restore loops. The shown save paths fill only the
	/// lists and counts.
	/// </summary>
	[System.Serializable]
	class PlayerPrefsData
	{
		public string DeviceID;
		public string vremeFajla;

		public int lvl_igraca;
		public int brojKoina;
		public int brojHintova;
		public int brojSkipova;


		public int brojStringova;

		public List<string> kljuceviString = new List<string>();
		public List<string> vrednostiString = new List<string>();

		public int brojIntova;

		public List<string> kljuceviInt = new List<string>();
		public List<int> vrednostiInt = new List<int>();

		public int brojFloatova;

		public List<string> kljuceviFloat = new List<string>();
		public List<float> vrednostiFloat = new List<float>();

	}


	// Save data also comes from the cloud and from files: only the types of PlayerPrefsData are read
	// back, whatever else the bytes name.
	class PlayerPrefsDataBinder : SerializationBinder
	{
		static readonly Dictionary<string, Type> dozvoljeniTipovi = new Dictionary<string, Type> {
			{ "SaveLoadControll+PlayerPrefsData", typeof(PlayerPrefsData) },
			{ "System.Collections.Generic.List`1[[System.String]]", typeof(List<string>) },
			{ "System.Collections.Generic.List`1[[System.Int32]]", typeof(List<int>) },
			{ "System.Collections.Generic.List`1[[System.Single]]", typeof(List<float>) }
		};

		/// <summary>
		/// The regex removes each ", …" run up to the next ']', which drops assembly qualifiers.
		/// For example, "List`1[[System.String, mscorlib, …]]" becomes "List`1[[System.String]]".
		/// Any other name throws, which aborts Deserialize.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName){
			Type tip;
			if(dozvoljeniTipovi.TryGetValue(Regex.Replace(typeName, @", [^\]]*", ""), out tip)){
				return tip;
			}
			throw new SerializationException("SAVE_LOAD: " + typeName + " is not save data");
		}
	}


	/// <summary>
	/// This holds the last deserialized data. SetPlayerData, the restore coroutine and
	/// Zapamti_U_Player_PrefsNaPocetku all share it.
	/// </summary>
	PlayerPrefsData loadovani_podaci;



	void Awake(){

		// Only the first instance persists across scenes. A later duplicate destroys itself and
		// skips reloading the index.
		if(control == null){
			DontDestroyOnLoad (gameObject);
			control = this;
		}else if(control != this){
			skipLoad = true;
			Destroy (gameObject);
		}


		if(skipLoad==false){
			PlayerPrefs.UcitajListu();
		}



	}

	bool skipLoad = false;







	void OnApplicationPause(bool paused){
		if (paused) {
			// Writing the index on pause keeps the LISTA entries current. SaveGame and
			// GetPlayerData read those entries, not the list.
			PlayerPrefs.SacuvajCeluListu();
		} else {
			Debug.Log ("nastavak");
			PlayerPrefs.UcitajListu();

		}
	}

	void OnApplicationQuit(){
		PlayerPrefs.SacuvajCeluListu();
	}

	void Update () {

	}






	/// <summary>
	/// These prefixes are per-slot metadata keys. StartsWith also matches suffixed keys such as
	/// "imeUredjaja3", so none of them enter the save data.
	/// </summary>
	bool DaLiDaSkipujeKljuc(string kljuc){
		if(kljuc.StartsWith("imeUredjaja") ||
			kljuc.StartsWith("VremeCuvanja") ||

			kljuc.StartsWith("TrenutniLevelZaLoadSave") ||
			kljuc.StartsWith("brojKoinaZaLoadSave") ||
			kljuc.StartsWith("brojHintovaZaLoadSave") ||
			kljuc.StartsWith("brojSkipovaZaLoadSave")
		){

			return true;
		}
		return false;
	}



	public void AutoSave() {
    }



	/// <summary>
	/// The format is MM.DD.YYYY - followed by the long time string, which depends on the current
	/// culture. Month 3 and day 7 give "03.07.YYYY - ".
	/// </summary>
	private string VratiFormatiranoVreme(){
		string ispis = "";

		ispis += ""+ meseci[System.DateTime.Now.Month-1]; 

		int dan = System.DateTime.Now.Day;

		ispis += ".";

		ispis += dan<10 ? "0"+ dan : dan.ToString();


		ispis += "."+ System.DateTime.Now.Year +" - ";
		ispis += "" + System.DateTime.Now.ToLongTimeString();

		return ispis;
	}



	public void SaveGame(int brojka){


		Debug.Log("start "+PlayerPrefs.GetInt("progress"));


		// This must run first, because the loop below reads stored LISTA entries rather than the
		// in-memory list.
		PlayerPrefs.SacuvajCeluListu();

		// brojka picks the slot. For example, 2 gives
		// "<persistentDataPath>/<steamID>/playerInfo2.dat".
		string filepath = Application.persistentDataPath + "/" + steamID +"/playerInfo"+brojka+".dat";
		Debug.Log (""+filepath);
		BinaryFormatter bf = new BinaryFormatter();


		if (!Directory.Exists(Application.persistentDataPath + "/" + steamID +"")) {
			Directory.CreateDirectory(Application.persistentDataPath + "/" + steamID +"");
		}

		// File.Create replaces an existing file for the same slot.
		FileStream file = File.Create(filepath);

		PlayerPrefsData svi_podaci = new PlayerPrefsData ();

		int i=0;
			
		while( PlayerPrefs.HasKey("LISTA"+i) ){
			string vrednost = UnityEngine.PlayerPrefs.GetString("LISTA"+i);

			string[] pod=vrednost.Split(new string[]{"###"}, StringSplitOptions.None);
			PrefsPodatak p=new PrefsPodatak();
			p.tip=int.Parse(pod[1]);
			p.key=pod[0];

			i++;

			if(DaLiDaSkipujeKljuc(p.key) == false){
				
				// Entries with a type code other than 1, 2 or 3 are skipped.
				if(p.tip == 1){
					svi_podaci.kljuceviFloat.Add(p.key);
					svi_podaci.vrednostiFloat.Add(PlayerPrefs.GetFloat(p.key));

				}else if(p.tip == 2){

					svi_podaci.kljuceviInt.Add(p.key);
					svi_podaci.vrednostiInt.Add(PlayerPrefs.GetInt(p.key));

				}else if(p.tip == 3){
					svi_podaci.kljuceviString.Add(p.key);
					svi_podaci.vrednostiString.Add(PlayerPrefs.GetString(p.key));
				}
			}

		}
		svi_podaci.brojStringova = svi_podaci.kljuceviString.Count;
		svi_podaci.brojIntova = svi_podaci.kljuceviInt.Count;
		svi_podaci.brojFloatova = svi_podaci.kljuceviFloat.Count;








		bf.Serialize (file, svi_podaci);
		file.Close ();

		Debug.Log("SAVE_LOAD: SAVE " + JsonUtility.ToJson (svi_podaci));
		Debug.Log("end "+PlayerPrefs.GetInt("progress"));





		// The slot screen is refreshed using the static slot number, not brojka.
		PodesiLoadSaveEkranNaPocetku(brojZaUcitavanjeVremenaFajla);
	}



	/// <summary>
	/// The text is written only when MyFile.txt does not exist yet. An existing file is never
	/// overwritten.
	/// </summary>
	void SnimiStringUFajl(string arg){
		fileName = Application.persistentDataPath + "/MyFile.txt";
		if (File.Exists(fileName)){
			return;
		}

		StreamWriter sr = File.CreateText(fileName);
		sr.WriteLine (arg);
		sr.Close();

	}




	/// <summary>
	/// This is the slot number used as the suffix for metadata keys and passed to the slot-screen
	/// refresh.
	/// </summary>
	public static int brojZaUcitavanjeVremenaFajla;

	public void LoadGame(int brojka){

		// The coroutine keeps running after the scene change because this object survives scene
		// loads.
		SceneManager.LoadScene (3);

		StartCoroutine("SacekajIUcitaj",brojka);
	}


	IEnumerator SacekajIUcitaj(int brojka){

		yield return new WaitForSeconds (0.2f);


		// The preferences are wiped before the file check. A missing slot file still leaves them
		// empty and then loads scene 2.
		PlayerPrefs.DeleteAll ();

		Debug.Log(""+PlayerPrefs.GetInt("coins_lowBits"));
		Debug.Log(""+PlayerPrefs.GetInt("coins_highBits"));
		Debug.Log(""+PlayerPrefsX.GetLong("coins"));


		if(File.Exists(Application.persistentDataPath + "/" + steamID +"/playerInfo"+brojka+".dat")){
			string filepath = Application.persistentDataPath + "/" + steamID +"/playerInfo"+brojka+".dat";

			BinaryFormatter bf = new BinaryFormatter ();
			bf.Binder = new PlayerPrefsDataBinder ();
			FileStream file = File.Open (Application.persistentDataPath + "/" + steamID +"/playerInfo"+brojka+".dat", FileMode.Open);
			loadovani_podaci = new PlayerPrefsData ();


			// The file is closed even if the binder or the formatter throws. That exception then
			// ends the coroutine before scene 2 loads.
			try{
				loadovani_podaci = (PlayerPrefsData)bf.Deserialize(file);







			}finally{
				file.Close ();
			}



			Debug.Log("Pocinje");


			// The counts must not exceed their list lengths, or indexing throws partway through
			// the restore.
			for(int i=0;i<loadovani_podaci.brojFloatova;i++){
				PlayerPrefs.DeleteKey(loadovani_podaci.kljuceviFloat[i]);
				PlayerPrefs.SetFloat(loadovani_podaci.kljuceviFloat[i],loadovani_podaci.vrednostiFloat[i]);

			}
			for(int i=0;i<loadovani_podaci.brojIntova;i++){
				PlayerPrefs.DeleteKey(loadovani_podaci.kljuceviInt[i]);
				Debug.Log(""+loadovani_podaci.kljuceviInt[i]);
				// Setting through the wrapper adds each key back into the index that DeleteAll
				// cleared.
				PlayerPrefs.SetInt(loadovani_podaci.kljuceviInt[i],loadovani_podaci.vrednostiInt[i]);

			}
			for(int i=0;i<loadovani_podaci.brojStringova;i++){
				PlayerPrefs.DeleteKey(loadovani_podaci.kljuceviString[i]);
				Debug.Log(""+loadovani_podaci.kljuceviString[i]);
				PlayerPrefs.SetString(loadovani_podaci.kljuceviString[i],loadovani_podaci.vrednostiString[i]);


			}

			Debug.Log("SAVE_LOAD: LOAD " + JsonUtility.ToJson (loadovani_podaci));
			Debug.Log (""+PlayerPrefs.GetInt("progress"));



		}







		yield return new WaitForSeconds (0.2f);

		Debug.Log(PlayerPrefs.listaItemaPrefs.Count);
		SceneManager.LoadScene (2);

	}




	/// <summary>
	/// Deserializing happens before any preference is deleted, so bad bytes throw to the caller and
	/// leave the current data intact.
	/// </summary>
	public void SetPlayerData(byte[] array){

		BinaryFormatter bf = new BinaryFormatter ();
		bf.Binder = new PlayerPrefsDataBinder ();
		Stream stream = new MemoryStream ();
		stream.Write (array, 0, array.Length);
		// Write leaves the position at the end, so the stream is rewound before reading.
		stream.Seek(0, SeekOrigin.Begin);
		loadovani_podaci = new PlayerPrefsData ();


		loadovani_podaci = (PlayerPrefsData)bf.Deserialize(stream);

		LoadGameFromGoogle();

	}
		

	public void LoadGameFromGoogle(){
		StartCoroutine("SacekajIUcitajSaGooglePlay");
	}

	/// <summary>
	/// This restores like the file path but without deleting each key first and without loading a
	/// scene.
	/// </summary>
	IEnumerator SacekajIUcitajSaGooglePlay(){

		yield return new WaitForSeconds (0.2f);

		PlayerPrefs.DeleteAll ();

		foreach(float element in loadovani_podaci.vrednostiFloat){
		}

		foreach(int element in loadovani_podaci.vrednostiInt){
		}

		foreach(string element in loadovani_podaci.vrednostiString){
		}

		for(int i=0;i<loadovani_podaci.brojFloatova;i++){
			PlayerPrefs.SetFloat(loadovani_podaci.kljuceviFloat[i],loadovani_podaci.vrednostiFloat[i]);
		}
		for(int i=0;i<loadovani_podaci.brojIntova;i++){
			PlayerPrefs.SetInt(loadovani_podaci.kljuceviInt[i],loadovani_podaci.vrednostiInt[i]);
		}
		for(int i=0;i<loadovani_podaci.brojStringova;i++){
			PlayerPrefs.SetString(loadovani_podaci.kljuceviString[i],loadovani_podaci.vrednostiString[i]);
		}




		yield return new WaitForSeconds (0.2f);

	}




	/// <summary>
	/// This collects data like SaveGame but into memory. The returned bytes are the input
	/// SetPlayerData expects.
	/// </summary>
	public byte[] GetPlayerData(){

		PlayerPrefs.SacuvajCeluListu();

		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream stream = new MemoryStream();
		PlayerPrefsData svi_podaci = new PlayerPrefsData ();

		int i=0;
		while( PlayerPrefs.HasKey("LISTA"+i) ){
			string vrednost = UnityEngine.PlayerPrefs.GetString("LISTA"+i);

			string[] pod=vrednost.Split(new string[]{"###"}, StringSplitOptions.None);
			PrefsPodatak p=new PrefsPodatak();
			p.tip=int.Parse(pod[1]);
			p.key=pod[0];

			i++;

			if(DaLiDaSkipujeKljuc(p.key) == false){

				if(p.tip == 1){
					svi_podaci.kljuceviFloat.Add(p.key);
					svi_podaci.vrednostiFloat.Add(PlayerPrefs.GetFloat(p.key));

				}else if(p.tip == 2){

					svi_podaci.kljuceviInt.Add(p.key);
					svi_podaci.vrednostiInt.Add(PlayerPrefs.GetInt(p.key));

				}else if(p.tip == 3){
					svi_podaci.kljuceviString.Add(p.key);
					svi_podaci.vrednostiString.Add(PlayerPrefs.GetString(p.key));
				}
			}

		}
		svi_podaci.brojStringova = svi_podaci.kljuceviString.Count;
		svi_podaci.brojIntova = svi_podaci.kljuceviInt.Count;
		svi_podaci.brojFloatova = svi_podaci.kljuceviFloat.Count;


		bf.Serialize (stream, svi_podaci);

		return stream.ToArray();
	}

	/// <summary>
	/// Unlike the save paths, this logs every indexed entry, including the metadata keys.
	/// </summary>
	public void StampajPrefs(){
		int i=0;
		while( PlayerPrefs.HasKey("LISTA"+i) ){
			string vrednost = UnityEngine.PlayerPrefs.GetString("LISTA"+i);

			string[] pod=vrednost.Split(new string[]{"###"}, StringSplitOptions.None);
			PrefsPodatak p=new PrefsPodatak();
			p.tip=int.Parse(pod[1]);
			p.key=pod[0];

			i++;
			if(p.tip == 1){
				UnityEngine.Debug.Log("SAVE FLOAT: "+p.key+" : "+PlayerPrefs.GetFloat(p.key));
			}else if(p.tip == 2){
				UnityEngine.Debug.Log("SAVE INT: "+p.key+" : "+PlayerPrefs.GetInt(p.key));
			}else if(p.tip == 3){
				UnityEngine.Debug.Log("SAVE STRING: "+p.key+" : "+PlayerPrefs.GetString(p.key));
			}


		}
	}
		


	public void CallBackSnimljenFajlOsvezi(string arg){
		PodesiLoadSaveEkranNaPocetku(brojZaUcitavanjeVremenaFajla);
	}





	/// <summary>
	/// Slots 1 to 10 are checked for files. Their numbers are collected as strings and their count
	/// is stored in the "brojSacuvanihProgresa" preference, while arg is unused. For example, files
	/// for slots 2 and 5 pass ["2","5"] with a count of 2.
	/// </summary>
	public void PodesiLoadSaveEkranNaPocetku(int arg){

		int brojSacuvanih = 0;
		List<string> listica = new List<string>();

		for(int i=1;i<=10;i++){
			if(File.Exists(Application.persistentDataPath + "/" + steamID +"/playerInfo"+i+".dat")){
				listica.Add(""+i);
				brojSacuvanih++;
			}
		}

		PlayerPrefs.SetInt("brojSacuvanihProgresa", brojSacuvanih);

		
		for(int k=0;k<listica.Count;k++){
		}
		if(listica.Count != 0){
			LoadingScreenHelper.instance.SetujSlotoveZaSaveLoad(listica);
		}else{
			LoadingScreenHelper.instance.SetAllEmpty();
		}
	}





	/// <summary>
	/// This writes the loaded header fields under keys with the slot number appended, such as
	/// "VremeCuvanja3" for slot 3. loadovani_podaci must already be set.
	/// </summary>
	public void Zapamti_U_Player_PrefsNaPocetku(){

		PlayerPrefs.SetString("imeUredjaja"+brojZaUcitavanjeVremenaFajla, loadovani_podaci.DeviceID);
		PlayerPrefs.SetString("VremeCuvanja"+brojZaUcitavanjeVremenaFajla, loadovani_podaci.vremeFajla);

		PlayerPrefs.SetString("TrenutniLevelZaLoadSave"+brojZaUcitavanjeVremenaFajla, loadovani_podaci.lvl_igraca.ToString());
		PlayerPrefs.SetString("brojKoinaZaLoadSave"+brojZaUcitavanjeVremenaFajla, loadovani_podaci.brojKoina.ToString());
		PlayerPrefs.SetString("brojHintovaZaLoadSave"+brojZaUcitavanjeVremenaFajla, loadovani_podaci.brojHintova.ToString());
		PlayerPrefs.SetString("brojSkipovaZaLoadSave"+brojZaUcitavanjeVremenaFajla, loadovani_podaci.brojSkipova.ToString());
	}




}
