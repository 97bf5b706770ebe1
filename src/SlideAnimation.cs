/*
 * Eases the transform from an offset pose back to a base pose. Each start method snaps to
 * position0 + position1, plus the matching rotation and scale. Update then scales that offset by r
 * = (time/totalTime)² each frame until time reaches zero. position_status works as a toggle, 0
 * after down/open and 1 after up/close, and each start call runs only from the opposite state.
 * Because the int starts at 0, up or close must come before down or open. The first call to Update
 * or to any public method stores the current local position as the base.
 */
using UnityEngine;

public class SlideAnimation : MonoBehaviour {

	public float wait_time;
	private float wait_timer;

	private Vector3 base_position = new Vector3(0,0,0);
	/// <summary>
	/// Offset for the up and down slides. Down starts 138 units above base and eases to base. Up
	/// starts at base and eases to 138 above.
	/// </summary>
	private Vector3 add_position = new Vector3(0,138,0);
	private Vector3 position0 = new Vector3(0,0,0);
	private Vector3 position1 = new Vector3(0,0,0);

	private Vector3 rotation0 = new Vector3(0,0,0);
	private Vector3 rotation1 = new Vector3(0,0,0);
	private Vector3 scale0 = new Vector3(1,1,1);
	private Vector3 scale1 = new Vector3(0,0,0);

	private bool isInitialized = false;

	private float time;
	private float totalTime = 0.3f;
	private int position_status;


	void initialize(){
		base_position = transform.localPosition;
		position0 = base_position;
		isInitialized = true;
	}
	

	void Update () {
		if(!isInitialized){
			initialize();
		}
		// Only startOpenAnimation sets wait_timer, so only the open slide holds its snapped start
		// pose for wait_time before moving.
		if(wait_timer > 0)
		{
			wait_timer -= Time.deltaTime;
			return;
		}
		time -= Time.deltaTime;
		if(time < 0){
			time = 0;
		}
		// Example: with totalTime 0.3 and 0.15 s left, r = 0.5² = 0.25, so a quarter of the offset
		// remains.
		float r = time / totalTime;
		r = r * r;
		transform.localPosition = position0 + r * position1;

		// Rotation and scale are written every frame too. Until open or close sets them, the
		// defaults force zero rotation and unit scale.
		transform.localEulerAngles = rotation0 + r * rotation1;
		transform.localScale = scale0 + r * scale1;
	}

	public void startDownAnimation(float animationTime)
	{
		if(!isInitialized){
			initialize();
		}
		if(position_status == 1) {
			position_status = 0;
			totalTime = animationTime;
			time = animationTime;
			position0 = base_position;
			position1 = add_position;
			transform.localPosition = position0 + position1;
		}
		
	}

	public void startUpAnimation(float animationTime)
	{
		if (!isInitialized)
		{
			initialize();
		}
		if (position_status == 0)
		{
			position_status = 1;
			totalTime = animationTime;
			time = animationTime;
            position0 = base_position + add_position;
			position1 = -add_position;
			transform.localPosition = position0 + position1;
		}

	}
	

	public void startOpenAnimation(float animationTime, Vector3 base_pos, Vector3 add_pos, Vector3 base_rot, Vector3 add_rot, Vector3 base_scale, Vector3 add_scale)
	{
		if(!isInitialized){
			initialize();
		}
		if (position_status == 1) {
			position_status = 0;
            wait_timer = wait_time;
			totalTime = animationTime;
			time = animationTime;
			position0 = base_pos;
			position1 = add_pos;
			transform.localPosition = position0 + position1;
			rotation0 = base_rot;
			rotation1 = add_rot;
			transform.localEulerAngles = rotation0 + rotation1;
			scale0 = base_scale;
			scale1 = add_scale;
			transform.localScale = scale0 + scale1;
		}
	}
	
	/// <summary>
	/// Opposite of open: starts at the base pose and eases to base plus the added position,
	/// rotation and scale. There is no wait.
	/// </summary>
	public void startCloseAnimation(float animationTime, Vector3 base_pos, Vector3 add_pos, Vector3 base_rot, Vector3 add_rot,Vector3 base_scale, Vector3 add_scale)
	{
		if(!isInitialized){
			initialize();
		}
		if (position_status == 0) {
			position_status = 1;
			totalTime = animationTime;
			time = animationTime;
			position0 = base_pos + add_pos;
			position1 = -add_pos;
			transform.localPosition = position0 + position1;
			rotation0 = base_rot + add_rot;
			rotation1 = -add_rot;
			transform.localEulerAngles = rotation0 + rotation1;
			scale0 = base_scale + add_scale;
			scale1 = -add_scale;
			transform.localScale = scale0 + scale1;
		}
	}

	/// <summary>
	/// Update reads position0 every frame, so this also moves the end point of a slide already
	/// running.
	/// </summary>
	public void SetBasePosition(Vector3 set_pos)
	{
		if(!isInitialized){
			initialize();
		}
		base_position = set_pos;
		position0 = set_pos;
	}
}
