/*
 * Sets the object's world rotation to a fixed tilt of -15 degrees about the z axis when it starts.
 */
using UnityEngine;

public class TutorialCharaAnimation : MonoBehaviour {

	private float timer;

	float z = -15.0f;
	float dir = 1.0f;

	void Start () {
		transform.rotation = Quaternion.Euler(0, 0, -15);
	}
	
	void Update () {
		timer += Time.deltaTime;
		int tt = (int)(timer * 2.0f);
		if((tt % 4) == 2) {
		}
	}
}
