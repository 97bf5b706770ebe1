/*
 * Shakes its object. After a wait, it places the object at a random offset from the position
 * stored by StartAnimation every frame until the time runs out, then restores it there.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;

public class ShockAnimation : MonoBehaviour {

	private float waitTime = 0.0f;
	private float time = 0.0f;
	private Vector3 base_position = new Vector3 (0, 0, 0);
	private int shock_size = 20;
	private System.Random rnd = new System.Random ();

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		waitTime -= Time.deltaTime;
		if (waitTime > 0.0f) {
			return;
		}

		if (time > 0.0f) {
			time -= Time.deltaTime;
			if (time < 0.0f) {
				time = 0.0f;
				transform.localPosition = base_position;
			} else {
				// Next excludes its upper bound, so with size 20 each axis gets a whole offset
				// from -20 to 19.
				Vector3 rand = new Vector3 ((float)rnd.Next (-shock_size, shock_size),(float)rnd.Next (-shock_size, shock_size),0);
				transform.localPosition = base_position + rand;
			}
		}
	}

	public void StartAnimation(float animationTime, float animationWaitTime ) {
		StartAnimation (animationTime, animationWaitTime, 20);
	}
	public void StartAnimation(float animationTime, float animationWaitTime, float shockSize ) {
		// Fractional sizes are truncated, so 7.9 becomes 7.
		shock_size = (int)shockSize;
		waitTime = animationWaitTime;
		base_position = transform.localPosition;

		time = animationTime;
	}
}
