/*
 * Shows a result title after a delay. When the delay ends, the title becomes opaque at four times
 * its size and shrinks to normal with a quadratic ease. SetSpeedType must be called before
 * enabling, since OnEnable chooses the timings from it.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class JudgeTitleAnimation : MonoBehaviour {
	public int type; //0:CLEAR!!,1:FULL COMBO!!

	private int speedType;
	private float time = 0.3f;
	private float maxTime = 0.3f;
	private float waitTime = 0.4f;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if( waitTime > 0 ) {
			waitTime -= Time.deltaTime;
		} else {
			time -= Time.deltaTime;
			if( time < 0 ) {
				time = 0f;
			}
		
			GetComponent<Image>().color = new Color (1.0f,1.0f,1.0f,1f);
			float s0 = time/maxTime;
			s0 *= s0;
			// s0 runs from 1 to 0, so the scale goes from 4 down to 1.
			transform.localScale = new Vector3(1f+3*s0,1f+3*s0,1f);
		}
	}

	void OnEnable () {
		if( type == 1 ) {
			if( speedType == 1 ) {
				time = 0.15f;
				waitTime = 0.15f;
			} else {
				time = 0.3f;
				waitTime = 0.3f;
			}
		} else {
			if( speedType == 1 ) {
				time = 0.15f;
				waitTime = 0.35f;
			} else {
				time = 0.3f;
				waitTime = 0.7f;
			}
		}
		maxTime = time;
		GetComponent<Image>().color = new Color (1.0f,1.0f,1.0f,0f);
	}

	public void SetSpeedType( int s_type ) {
		speedType = s_type;
	}
}
