using UnityEngine;
using UnityEngine.SceneManagement;

public class LanguageSelect : MonoBehaviour {



	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Stores the choice and reloads main so InterfaceTranslate applies it on start.
	/// </summary>
	public void OnClick_portugues(){
		PlayerPrefs.SetInt("language", 0);
		SceneManager.LoadScene("main");
	}

	public void OnClick_english(){
		PlayerPrefs.SetInt("language", 1);
		SceneManager.LoadScene("main");
	}

}
