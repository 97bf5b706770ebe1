/*
 * Shows a two-digit number with two Image components and makes the whole object pop when the
 * number changes. SetNum swaps both digit sprites, starts a 0.5 s shrink that Update plays out,
 * and triggers the background ShockAnimation; SetFinish only triggers that background animation.
 * Either call, or the first Update, runs initialize first.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackRateController : MonoBehaviour
{
	public ShockAnimation bg_effect;
	public Image num1_img;
	public Image num2_img;
	/// <summary>
	/// Each digit is used directly as an index here, so values outside the array throw.
	/// </summary>
	public Sprite[] num_sprite;
	private bool isInitialized;
	
	private int num1;
	private int num2;

	private float time;
	private float maxTime;
	private int type;

	private Vector3 base_scale = new Vector3(1.0f, 1.0f, 1.0f);
	private Vector3 scale0 = new Vector3(3.5f, 3.5f, 1.0f);
	private Vector3 scale1 = new Vector3(0.3f, 0.3f, 1.0f);
	
	// Use this for initialization
	private void initialize ()
	{
		num1 = 1;
		num2 = 0;
		num1_img.sprite = num_sprite[num1];
		num2_img.sprite = num_sprite[num2];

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
				if (type == 0) {
					transform.localScale = base_scale;
				} else {
					transform.localScale = base_scale + scale1;
				}
			} else {
				// With d squared, the scale eases out to 1. At time 0.25 of 0.5, d is 0.25 and the
				// scale is 1 + 3.5 × 0.25 = 1.875.
				float d = time/maxTime;
				d = d*d;
				
				if (type == 0) {
					transform.localScale = base_scale + scale0*d;
				} else {
					d = 1.0f - d;
					transform.localScale = base_scale + scale1*d;
				}
			}
		}
	}
	
	public void SetNum(int set_num1, int set_num2) {
		if (!isInitialized) {
			initialize();
		}

		num1 = set_num1;
		num2 = set_num2;
		num1_img.sprite = num_sprite[num1];
		num2_img.sprite = num_sprite[num2];

		time = 0.5f;
		maxTime = 0.5f;
		type = 0;

		bg_effect.StartAnimation(10.0f, 0.0f, 5.0f);
	}
	
	public void SetFinish() {
		if (!isInitialized) {
			initialize();
		}

		bg_effect.StartAnimation(1.0f, 0.0f, 5.0f);
	}
}
