/*
 * Shows a message on a UI Text by fading it in, holding it for three seconds, then fading it out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextLabel : MonoBehaviour {

    private Text text;

	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void setText(string text)
    {
        this.text.text = text;
        // Each call starts another fade coroutine, and earlier ones are not stopped here.
        StartCoroutine(fade());
    }
    IEnumerator fade()
    {
        Color color = text.color;
        float time = 0.0f;
        while (color.a != 1)
        {
            time += Time.deltaTime;
            // The sigmoid result is the lerp factor, which Vector3.Lerp clamps to 0..1, so the x
            // component gives the alpha.
            color.a = Vector3.Lerp(Vector3.zero, Vector3.right, GameManager.singleTone.mySigmoid(time)).x;
            text.color = color;
            yield return null;
        }
        yield return new WaitForSeconds(3.0f);

        // Elapsed time restarts so the fade-out curve starts from its beginning.
        time = 0.0f;
        while (color.a != 0)
        {
            time += Time.deltaTime;
            color.a = Vector3.Lerp(Vector3.right, Vector3.zero, GameManager.singleTone.mySigmoid(time)).x;
            text.color = color;
            yield return null;
        }
    }
}
