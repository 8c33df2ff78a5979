/*
 * Each frame the left mouse button is held, the cursor's horizontal viewport position is passed to
 * the PLayer component on this object.
 */
using UnityEngine;

public class MouseController : MonoBehaviour {

    private PLayer player;

    private void Start()
    {
        player = GetComponent<PLayer>();
    }
    // Update is called once per frame
    void Update () {
        if (Input.GetKey(KeyCode.Mouse0))
        {
            Vector3 input = Input.mousePosition;
            Vector3 viewportPosition = Camera.main.ScreenToViewportPoint(input);

            player.addForce(viewportPosition.x);
        }
    }
}
