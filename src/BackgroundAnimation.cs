using UnityEngine;

public class BackgroundAnimation : MonoBehaviour {
	float timer;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// Alpha swings between 0.7 and 1.0, one cycle every π seconds (about 3.1 s).
		float a = 0.15f*Mathf.Sin (timer*2.0f) + 0.85f;
		GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, a);
	}
}
