/*
 * Plays a judgement popup each time its object is enabled. After a delay chosen by type and speed
 * mode, it fades the image in over a short time, and for types below 2 it also slides the image up
 * from 100 units below its resting position. SetSpeedType must be called before the object is
 * enabled, because OnEnable reads speedType to pick the timings. Speed mode 1 halves every delay
 * and every duration.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class JudgePopAnimation : MonoBehaviour {
	private CRIManager criManagerComponent;
	public int type; //0:GOOD,1:GREAT,2:PERFECT,3:TAP
	private int speedType;
	private bool isInitialized = false;
	private float waitTime = 0f;
	private Vector3 base_position = new Vector3(0f,0f,0f);
	private Vector3 position0 = new Vector3(0f,-100f,0f);
	private float time = 0.2f;
	private float maxTime = 0.2f;

	private void initialize() {
		// Looked up lazily from the first Update or OnEnable, so the MainFrame object with a
		// CRIManager beneath it must exist by then; the local position at that moment becomes the
		// resting point.
		criManagerComponent = GameObject.Find ("/MainFrame").GetComponentInChildren<CRIManager> ();
		base_position = transform.localPosition;
		isInitialized = true;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if( !isInitialized ) {
			initialize ();
		}
		if( waitTime > 0 ) {
			waitTime -= Time.deltaTime;
			// Only type 0 plays the sound, on the frame its delay runs out.
			if( type == 0 && waitTime <= 0 ) {
				criManagerComponent.PlaySE ( "hantei" );
			}
		} else {
			time -= Time.deltaTime;
			if( time < 0 ) {
				time = 0f;
			}

			// Quadratic ease from 1 to 0: with type 2 at normal speed, 0.15 s into the 0.3 s fade
			// s0 = 0.5² = 0.25, so alpha is 0.75.
			float s0 = time/maxTime;
			s0 *= s0;
			if( type < 2 ) {
				transform.localPosition = base_position + s0*position0;
			}

			GetComponent<Image>().color = new Color (1.0f,1.0f,1.0f,1f-s0);
		}
	}

	void OnEnable () {
		if( !isInitialized ) {
			initialize ();
		}
		if( speedType == 1 ) {
			time = 0.1f;
		} else {
			time = 0.2f;
		}

		if( type == 1 ) {
			if( speedType == 1 ) {
				waitTime = 0.25f;
			} else {
				waitTime = 0.5f;
			}
		} else if( type == 2 ) {
			if( speedType == 1 ) {
				waitTime = 0.35f;
				time = 0.15f;
			} else {
				waitTime = 0.7f;
				time = 0.3f;
			}
		} else if( type == 3 ) {
			if( speedType == 1 ) {
				waitTime = 0.65f;
				time = 0.15f;
			} else {
				waitTime = 1.3f;
				time = 0.3f;
			}
		} else {
			if( speedType == 1 ) {
				waitTime = 0.15f;
			} else {
				waitTime = 0.3f;
			}
		}
		// Kept so Update can normalise the remaining time whichever branch set it.
		maxTime = time;

		if( type < 2 ) {
			// Starts offset and fully transparent so nothing shows during the delay.
			transform.localPosition = base_position + position0;
		}
		GetComponent<Image>().color = new Color (1.0f,1.0f,1.0f,0f);
	}

	public void SetSpeedType( int s_type ) {
		speedType = s_type;
	}
}
