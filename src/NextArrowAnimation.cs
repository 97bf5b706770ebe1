using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class NextArrowAnimation : MonoBehaviour {

	private float timer;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// Fully shown while sin(6t) is positive and hidden otherwise, one blink about every 1.05
		// s.
		float s = 0.5f * Mathf.Sin (timer * 6) + 0.5f;
		if (s > 0.5f) {
			s = 1f;
		} else {
			s = 0f;
		}
		GetComponent<Image>().color = new Color (1.0f,1.0f,1.0f, s);
	}
}
