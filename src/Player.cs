/*
 * Moves the player as a damped spring pulled toward x = 0 while its parent handler carries it
 * upward at yVelocity, and taps push it sideways through addForce. Touching a trigger tagged
 * neither LevelFinish nor Control, or drifting past a screen edge, starts reset. The reset
 * scatters the child pieces, eases the player back to its start spot and slides the handler to the
 * manager's rebirth position, then rebuilds the level. Before play, freeMoviment keeps the physics
 * running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PLayer : MonoBehaviour
{
	public float yVelocity;
	public float oscForceConstant;
	public float impulseForce;
	public float bConstant;
	Transform handler;
	Rigidbody2D rigidBody;
	public bool inGame;
	public bool freeMoviment;
	public float maxAnimationRadio;
	Transform[] children;
	Vector2 screenLimits;
	public AudioSource breakSound;

	void Start() {
		handler = transform.parent;  
		rigidBody = GetComponent<Rigidbody2D>();
		StartCoroutine(intro());
		freeMoviment = true;
		children = new Transform[transform.childCount];
		for (int i = 0; i<transform.childCount; i++){
			children[i] = transform.GetChild(i);
		}
		// x holds the left and y the right world edge of the camera view, read once at start.
		screenLimits = new Vector2(Camera.main.ViewportToWorldPoint(new Vector3(0,0,0)).x, 
		                      Camera.main.ViewportToWorldPoint(new Vector3(1,0,0)).x);
	}

	IEnumerator intro(){
		transform.localPosition = new Vector3(0,-6,0);
		yield return new WaitForSeconds(5);
		// Lerp by deltaTime only approaches -3 from below, so the loop stops at -3.1 and snaps the rest.
		while(transform.localPosition.y<-3.1){
			transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0,-3,0), Time.deltaTime);
			yield return null;
		}
		transform.localPosition = new Vector3(0,-3,0);
	}

	void FixedUpdate () {
		if (inGame || freeMoviment){
            // Both terms are applied as impulses each physics step: a spring of strength
            // oscForceConstant toward x = 0 and damping of strength bConstant against sideways
            // speed.
            float springForceX = -oscForceConstant * transform.position.x;
            float oscForceAmortenaction = -bConstant * rigidBody.velocity.x;

            rigidBody.AddForce(new Vector2(springForceX, 0), ForceMode2D.Impulse);
            rigidBody.AddForce(new Vector2(oscForceAmortenaction, 0), ForceMode2D.Impulse);

            handler.transform.Translate(0, yVelocity * Time.deltaTime, 0);

            // In game, a 0.2 margin past either edge counts as a crash; before play no level is there to be reborn in.
            if (inGame && (transform.position.x < screenLimits.x - 0.2f || transform.position.x > screenLimits.y + 0.2f)){
				StartCoroutine(reset());
			}
		}
		else{
			rigidBody.velocity = Vector2.zero;
		}
	}

	/// <summary>
	/// Pushes away from the tapped side: y is +1 or -1 from the sign of player x minus tap x, and 0
	/// for a tap at exactly the player's x, which has no side.
	/// </summary>
	public void addForce(float xViewPoint){
		if (!GameManager.singleTone.gamePaused){
			Vector3 v = Camera.main.WorldToViewportPoint(transform.position);
			float h = Mathf.Abs(v.x - xViewPoint);
			float y = h == 0 ? 0 : (v.x - xViewPoint) / h;
			rigidBody.AddForce(new Vector2(impulseForce*y, 0), ForceMode2D.Impulse);
		}
	}


	void OnTriggerEnter2D(Collider2D collider){
		if (inGame){
			if (collider.tag.Equals("LevelFinish")){
				GameManager.singleTone.goToNextLevel();
			}
			else if (!collider.tag.Equals("Control")){
				StartCoroutine(reset());
			}
		} 
	}

	IEnumerator reset(){
		breakSound.Play();
		// Clearing inGame first keeps crash triggers and edge checks from starting a second reset
		// while this one runs.
		inGame = false;
		rigidBody.velocity = Vector2.zero;
		Vector3 initialPosition = transform.localPosition;
		Vector3 handleOldPosition = handler.position;
		Vector3 finalHandlePosition = GameManager.singleTone.getRebornPosition();
		float t = 0;
		children[0].gameObject.SetActive(false);
		for (int i = 1; i<children.Length; i++){
			StartCoroutine(animateChild(children[i]));
		}
		while(transform.localPosition.x!= 0){
			transform.localPosition = Vector3.Lerp(initialPosition, new Vector3(0,-3,0), GameManager.singleTone.mySigmoid(t));
			handler.position = Vector3.Lerp(handleOldPosition, finalHandlePosition, t);
			// Dividing by timeToResetLevel makes the return last that many seconds; with 2, t
			// reaches 1 after about two seconds.
			t += Time.deltaTime / GameManager.singleTone.timeToResetLevel;
			if (t > 1){
				t = 1;
			}
			yield return null;
		}
		children [0].gameObject.SetActive (true);
		yield return new WaitForSeconds(.6f);
		// A tap at viewport x 0.1 pushes away from that point, so a player to its right gets a
		// small kick to the right.
		addForce (.1f);
		inGame = true;
		// The level is rebuilt only now, at the player's new height.
		GameManager.singleTone.resetLevel ();


	}

	IEnumerator animateChild(Transform child){
		child.gameObject.SetActive(true);
		float angle = Random.Range(0, 2*Mathf.PI);
		// Each child heads to a random point on a circle of radius maxAnimationRadio and then
		// back, with each leg lasting half of timeToResetLevel.
		Vector3 newPos = maxAnimationRadio * new Vector3(Mathf.Cos(angle), Mathf.Sin(angle));
		float t = 0;
		while(child.localPosition.x != newPos.x && child.localPosition.y != newPos.y){
			t += Time.deltaTime * 2 / GameManager.singleTone.timeToResetLevel;
			if (t > 1){
				t = 1;
			}
			child.localPosition = Vector3.Slerp(Vector3.zero, newPos, GameManager.singleTone.mySigmoid(t));
			yield return null;
		}
		t = 0;
		while(child.localPosition.x != 0 && child.localPosition.y != 0){
			t += Time.deltaTime * 2 / GameManager.singleTone.timeToResetLevel;
			if (t > 1){
				t = 1;
			}
			child.localPosition = Vector3.Slerp(newPos, Vector3.zero, GameManager.singleTone.mySigmoid(t));
			yield return null;
		}
		yield return new WaitForSeconds(.6f);
		child.gameObject.SetActive(false);
	}
}
