/*
 * Runs the game flow: play hides the menu and spawns the level at initialLevel, each later level
 * is spawned above the player and replaces the one before, and finishing the last level shows the
 * win text, then reloads the main scene. Other scripts reach it through the static singleTone set
 * in Awake, for level changes, rebirth positions and the shared easing curve. Pause and resume
 * switch Time.timeScale and the gamePaused flag, which the player checks before taking taps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public Animator menuAnimator;
	public TextLabel textLabel;
	public GameObject[] levels;
	public PLayer player;
	public float levelCriationOffset;
	LevelInfo currentLevel;
	public static GameManager singleTone;
	public float timeToResetLevel;
	public int selectedLanguage;
	public int initialLevel;
	public GameObject pausePanel;
	public GameObject pauseButton;
	public bool gamePaused;
	public AudioSource breakSound;
	public string[] winSentence;


	void Awake(){
		singleTone = this;
	}

	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnClick_PlayButton(){
		GameObject g = GameObject.Find("Credit");
		if (g != null){
			g.SetActive(false);
		}
		menuAnimator.SetTrigger("Hide");
		setLevel(levels[initialLevel]);
		player.inGame = true;
		player.freeMoviment = false;
		pauseButton.SetActive(true);
	}

	public Vector3 getRebornPosition(){
		// Levels are spawned levelCriationOffset above the player, so subtracting it gives the
		// player's height when the level was spawned; a level at y 30 with offset 10 gives a
		// rebirth at y 20.
		return new Vector3(0, currentLevel.transform.position.y - levelCriationOffset, 0);
	}


	void setLevel(GameObject  info){
		if (currentLevel != null){
			Destroy(currentLevel.gameObject);
		}
		currentLevel = (Instantiate(info, new Vector3(0, player.transform.position.y + levelCriationOffset, 0), Quaternion.identity) as GameObject).GetComponent<LevelInfo>();
		textLabel.setText(currentLevel.text[selectedLanguage]);
		StartCoroutine(setPlayerVelocity(currentLevel.yVelocity));
	}

	public void resetLevel(){
		if (currentLevel != null){
			Destroy(currentLevel.gameObject);
		}
		currentLevel = (Instantiate(levels[currentLevel.levelNumber], new Vector3(0, player.transform.position.y + levelCriationOffset, 0), Quaternion.identity) as GameObject).GetComponent<LevelInfo>();
	} 

	/// <summary>
	/// At 0.5 this returns 0.5 and at 0.1 about 0.018; inputs outside 0..1 are clamped, so callers
	/// can pass an unbounded t and still land on exactly 1.
	/// </summary>
	public float mySigmoid (float x){
		if (x <= 0){
			return 0;
		}else if (x >= 1){
			return 1;
		}
		else{
			return 1 / (1+Mathf.Exp(-10*x + 5));
		}
	}
			

	IEnumerator setPlayerVelocity(float newVelocity){
		Vector3 init = new Vector3(player.yVelocity, 0 ,0);
		Vector3 final = new Vector3(newVelocity, 0 ,0);
		float t = 0;
		// t grows by frame time, so the change takes about one second, and it stops early if the
		// velocity already matches.
		while(t < 1 && player.yVelocity != newVelocity){
			t += Time.deltaTime;
			player.yVelocity = (Vector3.Lerp(init, final, mySigmoid(t))).x;
			yield return null;
		}
	}

	public void goToNextLevel(){
		// levelNumber is also the index into levels, so the win path is taken when the current
		// level is the last entry.
		if (currentLevel.levelNumber + 1 == levels.Length){
			StartCoroutine(youWin());
		}else{
			setLevel(levels[currentLevel.levelNumber + 1]);
		}
	}

    public void OnClick_pause()
    {
		pauseButton.SetActive(false);
		Time.timeScale = 0;
        pausePanel.SetActive(true);
		gamePaused = true;
		if (!player.inGame){
			breakSound.Pause();
		}
        
    }

    public void OnClick_resume()
    {
		pauseButton.SetActive(true);
		Time.timeScale = 1f;
        pausePanel.SetActive(false);
		gamePaused = false;
		if (!player.inGame){
			breakSound.UnPause();
		}
        
    }

    public void OnClick_menu()
    {
		// The pause left timeScale at 0, and it outlasts the load.
		Time.timeScale = 1f;
		SceneManager.LoadScene("main");
    }

	IEnumerator youWin(){
		textLabel.setText(winSentence[selectedLanguage]);
		yield return new WaitForSeconds(5);
		textLabel.setText(selectedLanguage == 0 ? "Obrigado por Jogar" : "Thanks for playing");
		yield return new WaitForSeconds(5);
		SceneManager.LoadScene("main");
	}


}
