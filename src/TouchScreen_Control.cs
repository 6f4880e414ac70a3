/*
 * Turns the body left or right and tilts the main camera up or down from touch input, 6 degrees
 * per input unit.
 */
using UnityEngine;

public class TouchScreen_Control : MonoBehaviour {

    private Transform myTransform;
    private Transform cameraTransform;
	private float rotation = 0.0f;
	private Vector3 moveDirection = Vector3.zero;

	void Start() {
        myTransform = transform;
		cameraTransform = Camera.main.transform;
	}

    public void PlayerRotation(float horizontal, float vertical) {
		myTransform.Rotate(0, horizontal * 6, 0);
		rotation += vertical * 6;
		// Pitch is accumulated and clamped to ±90 so the camera cannot flip; it is negated because
		// a positive x angle tilts down.
		rotation = Mathf.Clamp (rotation, -90, 90);
		cameraTransform.localEulerAngles = new Vector3 (-rotation, cameraTransform.localEulerAngles.y, 0);
	}
}
