using UnityEngine;

/// <summary>
/// levelNumber must equal this prefab's index in GameManager.levels.
/// </summary>
public class LevelInfo : MonoBehaviour {

	public int levelNumber;
	public float yVelocity;
	/// <summary>
	/// Indexed by selectedLanguage: 0 Portuguese, 1 English.
	/// </summary>
	public string[] text;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
