/*
 * Pulses the Image every frame. Alpha swings between 0.7 and 1.0 and scale between 1.0 and 1.5 on
 * the same sine, one cycle every π seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoulBallAnimation : MonoBehaviour
{

	private float timer;

	void Start () {
	
	}
	
	void Update () {
		timer += Time.deltaTime;
		float a = 0.15f * Mathf.Sin(timer * 2) + 0.85f;
		float s = 0.25f * Mathf.Sin(timer * 2) + 1.25f;
		GetComponent<Image>().color = new Color(1,1,1,a);
		transform.localScale = new Vector3(s,s,1);
	}
}
