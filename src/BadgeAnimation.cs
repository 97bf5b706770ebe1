/*
 * Loops the object's scale through five keyframes forever, like a squash-and-stretch bounce, using
 * a per-keyframe speed.
 */
using UnityEngine;

public class BadgeAnimation : MonoBehaviour {

	int animationState;
	float animationDeltaTime;
	Vector3[] animationStateVector3 = {
		new Vector3( .95f, 1.5f, 1.0f ),
		new Vector3( 1.2f, .8f, 1.0f ),
		new Vector3( 1.0f, 1.2f, 1.0f ),
		new Vector3( 1.1f, .9f, 1.0f ),
		new Vector3( 1.0f, 1.0f, 1.0f )
	};
	float[] animationSpeed = {
		5.0f,8.0f,7.0f,8.0f,7.0f
	};

	// Use this for initialization
	public void Update () {
		float dt;
		
		dt = Time.deltaTime;
		
		animationDeltaTime	= Mathf.Min( animationDeltaTime + dt * animationSpeed[animationState], 1.0f );

		transform.localScale = Vector3.Lerp (
			animationStateVector3[(animationState+animationStateVector3.Length-1)%animationStateVector3.Length],
			animationStateVector3[animationState],
			animationDeltaTime);

		if (1f <= animationDeltaTime) {
			animationState		= (animationState+1)%animationStateVector3.Length;
			animationDeltaTime	= 0f;
		}
	}
}
