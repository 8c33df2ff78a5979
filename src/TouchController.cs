/*
 * Each frame with at least one touch, the first touch's horizontal viewport position is passed to
 * the PLayer component on this object.
 */
using UnityEngine;

public class TouchController : MonoBehaviour {

    private PLayer player;

    private void Start()
    {
        player = GetComponent<PLayer>();
    }
    // Update is called once per frame
    void Update () {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            Vector3 input = touch.position;
            Vector3 viewportPosition = Camera.main.ScreenToViewportPoint(input);

            player.addForce(viewportPosition.x);
        }
    }
}
