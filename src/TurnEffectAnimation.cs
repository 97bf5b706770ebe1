/*
 * Fades the Image alpha between 0.2 and 1.0 on a sine, one cycle every π seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnEffectAnimation : MonoBehaviour {

	private float timer;

	void Start () {
	
	}
	
	void Update () {
		timer += Time.deltaTime;
		float a = 0.4f * Mathf.Sin(timer * 2) + 0.6f;
		GetComponent<Image>().color = new Color(1,1,1,a);
	}
}
