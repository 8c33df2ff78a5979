/*
 * Rotates the object about z by anlgularVelocity degrees per second.
 */
using UnityEngine;

public class TurnAround : MonoBehaviour {

	public float anlgularVelocity;
	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {
		transform.Rotate(0,0, anlgularVelocity * Time.deltaTime);
		
	}
}
