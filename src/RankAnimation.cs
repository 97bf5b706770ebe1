/*
 * Makes its object pop in each time it is enabled: the scale jumps to nearly ten times normal and
 * shrinks back to 1 over 0.3 s with a quadratic ease.
 */
using UnityEngine;
using UnityEngine.Networking;

public class RankAnimation : MonoBehaviour {
	private const float ANIM_TIME = ( 0.3f );
	private bool isInitialized = false;
	private float time = ( ANIM_TIME );
	private float totalTime = ( ANIM_TIME );
	private Vector3 base_scale = new Vector3 (1.0f, 1.0f, 1.0f);
	private Vector3 add_scale = new Vector3 (9.0f, 9.0f, 0f);

	private void initialize() {
		isInitialized = true;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		time -= Time.deltaTime;
		if (time < 0.0f) {
			time = 0.0f;
		}

		float s = time / totalTime;
		s = s * s;
		// Halfway through, s = 0.25 and the x and y scale is 1 + 0.25 × 9 = 3.25.
		transform.localScale = base_scale + s * add_scale;
	}
	void OnEnable () {
		if (!isInitialized) {
			initialize ();
		}
		time = ( ANIM_TIME );
		totalTime = ( ANIM_TIME );
		transform.localScale = base_scale;
	}
}
