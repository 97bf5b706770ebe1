/*
 * On every enable the card restarts a 0.3 s spin-and-shrink. Update eases world z rotation from
 * 100 to -20 and scale from 4.15 to 0.65, using r = (time/0.3)².
 */
using UnityEngine;

public class SpecialCardAnimation : MonoBehaviour {
	
	
	private bool isInitialized = false;
	
	private float time = 0.3f;
	private float totalTime = 0.3f;
	private const float ANIM_TIME = 0.3f;
	
	private Vector3 base_rotation = new Vector3(0,0,-20);
	private Vector3 add_rotation = new Vector3(0,0,120);

	private Vector3 base_scale = new Vector3(0.65f,0.65f,1);
	private Vector3 add_scale = new Vector3(3.5f,3.5f,1);

	void initialize(){
		isInitialized = true;
	}
	
	void Start () {
	}
	
	void Update () {
		if(!isInitialized){
			initialize();
		}
		time -= Time.deltaTime;
		if(time < 0){
			time = 0;
		}
		float r = time / totalTime;
		r = r * r;

		transform.eulerAngles = base_rotation + r * add_rotation;
		transform.localScale = base_scale + r * add_scale;
	}

	void OnEnable () {
		if(!isInitialized){
			initialize();
		}
		time = ANIM_TIME;
		totalTime = ANIM_TIME;
		// The end pose set here is replaced on the first Update, where r is close to 1, by almost
		// the start pose.
		transform.eulerAngles = base_rotation;
		transform.localScale = base_scale;
	}
}
