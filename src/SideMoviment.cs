using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slides once to finalPosition when first touched by an "Activator" trigger.
/// </summary>
public class SideMoviment : MonoBehaviour {

	public Vector3 finalPosition;
	public float velocity;
	bool actvated;

	// Use this for initialization
	void Start () {
		
	}

	void move(){
		StartCoroutine(_move());
	}
	
	IEnumerator _move(){
		float t = 0;
		Vector3 init = transform.localPosition;
		// The sigmoid clamps at 1, so the loop ends once t reaches 1, even where rounding keeps the
		// lerp off the target.
		while(t < 1 && (transform.localPosition.x != finalPosition.x || transform.localPosition.y != finalPosition.y)){
			t += Time.deltaTime * velocity;
			transform.localPosition = Vector3.Lerp(init, finalPosition, GameManager.singleTone.mySigmoid(t));
			yield return null;
		}
		this.enabled = false;
	}

	void OnTriggerEnter2D(Collider2D collider){
		// Stays set after the move, so the object never triggers again.
		if (!actvated){
			if (collider.tag.Equals("Activator")){
				actvated = true;
				move();
			}
		}
	}
	

}
