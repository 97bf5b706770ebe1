using UnityEngine;

/// <summary>
/// Plays one of a few set moves on its object. Move n eases the local position from base +
/// start_position[n] to base + end_position[n] and the scale from start_scale[n] to end_scale[n]
/// over animation_time[n] seconds. The base is the local position at the first call.
/// </summary>
public class MoveAnimationController : MonoBehaviour {

	public Vector3[] start_position = { new Vector3(0,0,0), new Vector3(0,0,0), new Vector3(0,0,0) };
	public Vector3[] end_position = { new Vector3(0,0,0), new Vector3(0,0,0), new Vector3(0,0,0) };
	public Vector3[] start_scale = { new Vector3(1,1,1), new Vector3(1,1,1), new Vector3(1,1,1) };
	public Vector3[] end_scale = { new Vector3(1,1,1), new Vector3(1,1,1), new Vector3(1,1,1) };
	public float[] animation_time = { 0.3f, 0.3f, 0.3f };

	private Vector3 base_position = new Vector3(0,0,0);
	private bool isInitialized = false;

	private int animationIndex = -1;
	private bool isAnimation = false;
	private float time;


	void initialize(){
		base_position = transform.localPosition;
		isInitialized = true;
	}

	void Update () {
		if(!isAnimation){
			return;
		}
		time += Time.deltaTime;
		if(animation_time[animationIndex] <= time){
			time = animation_time[animationIndex];
			isAnimation = false;
		}
		setPose(animationIndex, (animation_time[animationIndex] <= time) ? 1.0f : time / animation_time[animationIndex]);
	}

	/// <summary>
	/// r runs from 0 to 1 and is eased out, so the move slows down towards its end.
	/// </summary>
	void setPose(int index, float r){
		r = 1.0f - (1.0f - r) * (1.0f - r);
		transform.localPosition = base_position + Vector3.Lerp(start_position[index], end_position[index], r);
		transform.localScale = Vector3.Lerp(start_scale[index], end_scale[index], r);
	}

	/// <summary>
	/// Puts the object at the start of move index without playing it. GetAnimationIndex then
	/// gives -1 until a move is played.
	/// </summary>
	public void InitAnimation(int index)
	{
		if(!isInitialized){
			initialize();
		}
		animationIndex = -1;
		isAnimation = false;
		setPose(index, 0.0f);
	}

	/// <summary>
	/// Plays move index from its start; IsAnimation is true until it ends.
	/// </summary>
	public void SetAnimation(int index)
	{
		if(!isInitialized){
			initialize();
		}
		animationIndex = index;
		isAnimation = true;
		time = 0.0f;
		setPose(index, 0.0f);
	}

	public bool IsAnimation()
	{
		return isAnimation;
	}

	/// <summary>
	/// The move last played by SetAnimation, or -1 after InitAnimation.
	/// </summary>
	public int GetAnimationIndex()
	{
		return animationIndex;
	}
}
