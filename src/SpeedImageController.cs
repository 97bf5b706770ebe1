/*
 * Shows a speed value as one of 21 sprites on a SpriteRenderer. SetSpeed(int) switches at once.
 * SetSpeed(int, float) stores a target, and Update steps the shown sprite linearly from the old
 * value to it over the given time.
 */
using UnityEngine;

public class SpeedImageController : MonoBehaviour
{
	public Sprite[] SpeedSprite = new Sprite[21];
	public SpriteRenderer DisplayImage;


	private int speed;
	private int old_speed;
	private int disp_speed;

	private float timer;
	private float change_time;
	
	// Use this for initialization
	void Start ()
	{
		SetSpeedImage(0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(change_time > 0)
		{
			timer += Time.deltaTime;
			if(timer >= change_time)
			{
				timer = 0;
				change_time = 0;
				disp_speed = speed;
			}
			else
			{
				// The cast truncates. From 4 to 10 over 1 s, at 0.5 s this gives 4 + (int)3.0 = 7.
				disp_speed = old_speed + (int)((speed - old_speed) * timer / change_time);
			}
			SetSpeedImage(disp_speed);
		}
	}

	void SetSpeedImage(int s)
	{
		// Only the top is capped; both SetSpeed overloads turn negatives into 0 first.
		if (s > 20)	s = 20;
		DisplayImage.sprite = SpeedSprite[s];
	}

	public void SetSpeed(int set_speed)
	{
		if(set_speed < 0) set_speed = 0;
		timer = 0;
		change_time = 0;
		old_speed = speed;
		speed = set_speed;
		disp_speed = speed;
		SetSpeedImage(disp_speed);
	}

	public void SetSpeed(int set_speed, float time)
	{
		if(set_speed < 0) set_speed = 0;
		// An equal target is ignored, so a running change goes on. A new target starts from the
		// previous target, not from the sprite now shown.
		if(set_speed != speed)
		{
			timer = 0;
			change_time = time;
			old_speed = speed;
			speed = set_speed;
		}
	}

	public int GetSpeed()
	{
		return speed;
	}
}
