/*
 * Slides the object along a fixed (-177,-131) offset with the squared ease r = (time/totalTime)²,
 * which falls from 1 to 0. Each enable waits wait_time, then slides in from base+offset to base
 * over 0.3 s. startUpAnimation slides in the same way, and startDownAnimation slides out from base
 * to base+offset. No state flag guards these calls, so each one restarts the slide at once.
 */
using UnityEngine;

public class SortButtonAnimation : MonoBehaviour {

	public float wait_time;
	private float wait_timer;

	private Vector3 base_position = new Vector3(0,0,0);
	private Vector3 add_position = new Vector3(-177,-131,0);
	private Vector3 start_add_position = new Vector3(-177,-131,0);
	private Vector3 position0 = new Vector3(0,0,0);
	private Vector3 position1 = new Vector3(0,0,0);

	private bool isInitialized = false;

	private float time;
	private float totalTime = 0.3f;
	

	void initialize(){
		base_position = transform.localPosition;
		position0 = base_position;
		isInitialized = true;
	}


	void Start () {
	}
	
	void Update () {
		if(!isInitialized){
			initialize();
		}
		if(wait_timer > 0)
		{
			wait_timer -= Time.deltaTime;
			return;
		}

		time -= Time.deltaTime;
		if(time < 0){
			time = 0;
		}
		float r = time / totalTime;
		r = r * r;
		transform.localPosition = position0 + r * position1;
	}

	public void startDownAnimation(float animationTime)
	{
		if(!isInitialized){
			initialize();
		}
		totalTime = animationTime;
		time = animationTime;
		position0 = base_position + add_position;
		position1 = -add_position;
		transform.localPosition = position0 + position1;
	}

	public void startUpAnimation(float wait, float animationTime)
	{
		startUpAnimation(animationTime);
	}

	/// <summary>
	/// Does not reset wait_timer, so a call made during the enable wait is still held until that
	/// wait ends.
	/// </summary>
	public void startUpAnimation(float animationTime)
	{
		if(!isInitialized){
			initialize();
		}
		totalTime = animationTime;
		time = animationTime;
		position0 = base_position;
		position1 = add_position;
		transform.localPosition = position0 + position1;
	}
	
	void OnEnable()
	{
		if(!isInitialized){
			initialize();
		}

		wait_timer = wait_time;
		totalTime = 0.3f;
		time = 0.3f;
		position0 = base_position;
		position1 = start_add_position;
		transform.localPosition = position0 + position1;
	}

	/// <summary>
	/// Changes only base_position, which the next start or enable reads. A slide already running
	/// keeps its own position0.
	/// </summary>
	public void SetPosition(Vector3 set_pos)
	{
		base_position = set_pos;
	}
}
