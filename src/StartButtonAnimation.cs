/*
 * Loops a pulse: scale grows by 0.5 per second from 1 while alpha drops by 1 per second. Once
 * scale passes 1.5, after about 1 s, both reset to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartButtonAnimation : MonoBehaviour {

	private float scale = 1;
	private float alpha = 1;
	
	void Start () {
	}
	
	void Update () {
		scale += 0.5f * Time.deltaTime;
		alpha -= 1.0f * Time.deltaTime;

		if(scale > 1.5f) {
			scale = 1;
			alpha = 1;
		}

		GetComponent<Image>().color = new Color(1,1,1,alpha);
		transform.localScale = new Vector3(scale,scale,1);
	}
}
