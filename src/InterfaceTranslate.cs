using UnityEngine;
using UnityEngine.UI;

public class InterfaceTranslate : MonoBehaviour {

	public Text[] texts;
	public string[] portugues;
	public string[] english;
	// Use this for initialization
	void Start () {
		// Defaults to 0, which this code treats as Portuguese.
		GameManager.singleTone.selectedLanguage = PlayerPrefs.GetInt("language", 0);
		// Only Portuguese is written here, so English must be what the scene texts already hold.
		if (GameManager.singleTone.selectedLanguage == 0){
			for (int i = 0; i<texts.Length; i++){
				texts[i].text = portugues[i];
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
