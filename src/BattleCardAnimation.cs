/*
 * Animates a card by sliding it 400 units up or down, or by shrinking it back from an enlarged
 * scale. The offsets are relative to the position and scale it had when it was first initialized.
 * StartAnimation sets the kind of motion and its duration, and Update then eases the transform
 * each frame until the time runs out, when it snaps to the end pose.
 */
using UnityEngine;

public class BattleCardAnimation : MonoBehaviour
{
	public const int SLIDE_DOWN_OUT = 0;
	public const int SLIDE_UP_OUT = 1;
	public const int SLIDE_DOWN_IN = 2;
	public const int SLIDE_UP_IN = 3;
	public const int ACTION = 4;

	private bool isInitialized;
	
	private float time;
	private float maxTime;
	private int type;

	private Vector3 base_position = new Vector3(0, 0, 0);
	private Vector3 position0 = new Vector3(0, -400.0f, 0);
	private Vector3 position1 = new Vector3(0, 400.0f, 0);

	private Vector3 base_scale = new Vector3(1.0f, 1.0f, 1.0f);
	private Vector3 scale0 = new Vector3(0.8f, 0.8f, 1.0f);
	
	// Use this for initialization
	private void initialize ()
	{
		// These base values are captured only once. If the card is moved elsewhere later, every
		// slide is still measured from this first pose.
		base_position = transform.localPosition;
		base_scale = transform.localScale;

		isInitialized = true;
	}

	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if (!isInitialized) {
			initialize();
		}
		
		if (time > 0.0f) {
			time -= Time.deltaTime;
			if (time <= 0.0f) {
				switch (type) {
				case SLIDE_DOWN_OUT:
					transform.localPosition = base_position + position0;
					break;
				case SLIDE_UP_OUT:
					transform.localPosition = base_position + position1;
					break;
				case SLIDE_DOWN_IN:
					transform.localPosition = base_position;
					break;
				case SLIDE_UP_IN:
					transform.localPosition = base_position;
					break;
				case ACTION:
					transform.localScale = base_scale;
					break;
				}
			} else {
				float d = time/maxTime;
				switch (type) {
				case SLIDE_DOWN_OUT:
					// An ease-out. Halfway through, d is 0.5 and becomes 0.75, so SLIDE_DOWN_OUT
					// sits at an offset of -400 × 0.25 = -100.
					d = 1.0f - (1.0f - d)*(1.0f - d);
					transform.localPosition = base_position + position0*(1.0f-d);
					break;
				case SLIDE_UP_OUT:
					d = 1.0f - (1.0f - d)*(1.0f - d);
					transform.localPosition = base_position + position1*(1.0f-d);
					break;
				case SLIDE_DOWN_IN:
					// An ease-in toward the base. Halfway through, d is 0.25, so SLIDE_DOWN_IN is
					// still 100 units above the base.
					d = d*d;
					transform.localPosition = base_position + position1*d;
					break;
				case SLIDE_UP_IN:
					d = d*d;
					transform.localPosition = base_position + position0*d;
					break;
				case ACTION:
					d = d*d;
					// ACTION starts at base plus 0.8 on x and y and shrinks to the base scale.
					transform.localScale = base_scale + scale0*d;
					break;
				}
			}
		}
	}
	
	public void StartAnimation(int set_type, float animationTime) {
		if (!isInitialized) {
			initialize();
		}

		type = set_type;
		// A duration of zero or less makes Update skip this animation entirely. A type that
		// matches no case leaves the transform untouched.
		time = animationTime;
		maxTime = animationTime;

		switch (type) {
		case SLIDE_DOWN_OUT:
			break;
		case SLIDE_UP_OUT:
			break;
		case SLIDE_DOWN_IN:
			break;
		case SLIDE_UP_IN:
			break;
		}
	}

}
