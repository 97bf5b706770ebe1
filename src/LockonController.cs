/*
 * Draws a lock-on frame from four corner parts around a box of size_w by size_h, centred on this
 * object. setFocus restarts a 0.15 s animation that pushes each corner 100 units diagonally
 * outward, and Update eases the corners back to the box. SetSize moves the corners to a new box
 * straight away. SetEffectAlpha sets the opacity of the four corner effect images.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class LockonController : MonoBehaviour {
	private const float ANIM_TIME = ( 0.15f );

	/// <summary>
	/// Index order is top-left, top-right, bottom-left, bottom-right, matching the signs used for
	/// each offset; at least four entries are required, as for parts_effect.
	/// </summary>
	public GameObject[] parts;
	public Image[] parts_effect;
	private float time = ( ANIM_TIME );
	private float totalTime = ( ANIM_TIME );
	public float size_w = 100f;
	public float size_h = 100f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		time -= Time.deltaTime;
		if( time < 0.0f ) {
			time = 0.0f;
		}

		float s = time / totalTime;
		// Ease-out: s = 1 - (1 - t)², where t falls from 1 to 0. Halfway, t = 0.5 gives s = 0.75,
		// so the corners are still 75 units out and slow down as they settle.
		s = 1f - ( 1f - s ) * ( 1f - s );
		float d = s * 100;

		parts [0].transform.localPosition = new Vector3 (-size_w/2f-d,size_h/2f+d,parts [0].transform.localPosition.z);
		parts [1].transform.localPosition = new Vector3 (size_w/2f+d,size_h/2f+d,parts [1].transform.localPosition.z);
		parts [2].transform.localPosition = new Vector3 (-size_w/2f-d,-size_h/2f-d,parts [2].transform.localPosition.z);
		parts [3].transform.localPosition = new Vector3 (size_w/2f+d,-size_h/2f-d,parts [3].transform.localPosition.z);
	}

	public bool SetSize( float w, float h ) {
		// Returns true only when the size actually changed; the next Update reapplies any offset
		// still running from setFocus.
		if (size_w != w || size_h != h) {
			size_w = w;
			size_h = h;
			parts [0].transform.localPosition = new Vector3 (-size_w/2f,size_h/2f,parts [0].transform.localPosition.z);
			parts [1].transform.localPosition = new Vector3 (size_w/2f,size_h/2f,parts [1].transform.localPosition.z);
			parts [2].transform.localPosition = new Vector3 (-size_w/2f,-size_h/2f,parts [2].transform.localPosition.z);
			parts [3].transform.localPosition = new Vector3 (size_w/2f,-size_h/2f,parts [3].transform.localPosition.z);
			return true;
		}
		return false;
	}

	public void SetEffectAlpha( float alpha ) {
		for (int i = 0; i < 4; i++) {
			parts_effect [i].color = new Color (1f, 1f, 1f, alpha);
		}
	}

	public void setFocus() {
		time = ( ANIM_TIME );
		totalTime = ( ANIM_TIME );

		// Matches Update's offset at t = 1, so the frame starts fully spread.
		float d = 100;
		parts [0].transform.localPosition = new Vector3 (-size_w/2f-d,size_h/2f+d,parts [0].transform.localPosition.z);
		parts [1].transform.localPosition = new Vector3 (size_w/2f+d,size_h/2f+d,parts [1].transform.localPosition.z);
		parts [2].transform.localPosition = new Vector3 (-size_w/2f-d,-size_h/2f-d,parts [2].transform.localPosition.z);
		parts [3].transform.localPosition = new Vector3 (size_w/2f+d,-size_h/2f-d,parts [3].transform.localPosition.z);
	}
}
