/*
 * Swings the object sideways around its start position by up to radio, with initialDelay as a
 * phase offset in degrees.
 */
using UnityEngine;

public class SinMoviment : MonoBehaviour {

	public float initialDelay;
	public float radio;
	public float velocity;
	Vector3 oldPosition;
	float t;
	// Use this for initialization
	void Start () {
		oldPosition = transform.localPosition;
		t = 0;
		
	}
	
	void FixedUpdate () {
		t += Time.deltaTime * velocity;
		transform.localPosition = oldPosition + Vector3.right * Mathf.Sin(t + initialDelay * Mathf.Deg2Rad)*radio;
		
	}

}
