/*
 * Slides its object in from 640 units to the right of where it stands when StartAnimation is
 * called, easing back quadratically over the given time.
 */
using UnityEngine;
using UnityEngine.Networking;

public class SelectCardAddAnimation : MonoBehaviour {

	private bool isInitialized = false;
	private float time = 0.0f;
	private float totalTime = 0.0f;
	private Vector3 base_position = new Vector3 (0, 0, 0);
	private Vector3 position1 = new Vector3 (640, 0, 0);

	private void initialize() {
		isInitialized = true;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!isInitialized) {
			initialize ();
		}
		time -= Time.deltaTime;
		if (time < 0.0f) {
			time = 0.0f;
		}

		float s = 0.0f;
		// With totalTime 0, s stays 0 and the object simply sits at its base position.
		if (totalTime > 0.0f) {
			s = time / totalTime;
		}
		s = s * s;
		transform.localPosition = base_position + s * position1;
	}

	public void StartAnimation(float animationTime) {
		if( !isInitialized ) {
			initialize ();
		}

		totalTime = animationTime;
		time = animationTime;
		base_position = transform.localPosition;
		transform.localPosition = base_position + position1;
	}
	public void ResetTimer() {
		// Jumps to the end of the slide; the next Update puts the object at its base position.
		time = 0.0f;
	}
}
