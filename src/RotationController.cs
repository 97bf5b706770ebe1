/*
 * After an optional delay, plays the revol3 sound and eases the object's local rotation from base
 * + add back to base with a quadratic curve. startRotateAnimation sets all of this up and applies
 * the start angle at once.
 */
using UnityEngine;
using UnityEngine.Networking;

public class RotationController : MonoBehaviour {
	private CRIManager criManagerComponent;
	private float wait_timer = 0.0f;

	private bool isInitialized = false;
	private void initialize() {
		criManagerComponent = GameObject.Find ("/MainFrame").GetComponentInChildren<CRIManager> ();
		isInitialized = true;
	}

	private float time = 0.0f;
	private Vector3 rotation0 = new Vector3 (0, 0, 0);
	private Vector3 rotation1 = new Vector3 (0, 0, 0);
	private float totalTime = ( 0.3f );

	// Update is called once per frame
	void Update () {
		if (!isInitialized) {
			initialize ();
		}
		if (wait_timer > 0.0f) {
			wait_timer -= Time.deltaTime;
			if (wait_timer <= 0.0f) {
				// A zero or negative delay never enters this branch, so no sound plays.
				criManagerComponent.PlaySE ("revol3");
			}
		} else {
			time -= Time.deltaTime;
			if (time < 0.0f) {
				time = 0.0f;
			}

			float s = time / totalTime;
			s = s * s;
			transform.localEulerAngles = rotation0 + s * rotation1;
		}
	}
	public void startRotateAnimation( float animationTime, float wait_time, Vector3 base_rot, Vector3 add_rot ) {
		if( !isInitialized ) {
			initialize ();
		}

		wait_timer = wait_time;
		// A zero duration becomes totalTime 1 with time 0, which avoids division by zero and
		// leaves the object at the base angle once any delay ends.
		if (animationTime == 0.0f) {
			totalTime = 1.0f;
			time = 0.0f;
		} else {
			totalTime = animationTime;
			time = animationTime;
		}
		rotation0 = base_rot;
		rotation1 = add_rot;
		transform.localEulerAngles = rotation0 + rotation1;
	}
}
