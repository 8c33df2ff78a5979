/*
 * On its first contact with a collider tagged Activator, eases target toward the local position of
 * to along the shared sigmoid over about 1/velocity seconds, then disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TraonsformMover : MonoBehaviour {
	public Transform target;
	public Transform to;
	public float velocity;
	bool actvated;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void move(){
		StartCoroutine(_move());
	}
	
	IEnumerator _move(){
		float t = 0;
		Vector3 init = target.localPosition;
		// to is read again each frame, so a moving destination is followed.
		while(t < 1 && (target.localPosition.x != to.localPosition.x || target.localPosition.y != to.localPosition.y)){
			t += Time.deltaTime * velocity;
			target.localPosition = Vector3.Lerp(init, to.localPosition, GameManager.singleTone.mySigmoid(t));
			yield return null;
		}
		this.enabled = false;
	}

	void OnTriggerEnter2D(Collider2D collider){
		if (!actvated){
			if (collider.tag.Equals("Activator")){
				actvated = true;
				move();
			}
		}
	}
}
