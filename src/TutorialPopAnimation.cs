/*
 * Each enable pops the object to 1.5 times its size in x and y, and 2 in z. Update eases it back
 * to 1 over 0.3 s with r = (time/0.3)².
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPopAnimation : MonoBehaviour
{
	
	private bool isInitialized = false;
	
	private float time = 0.3f;
	private float totalTime = 0.3f;
	private const float ANIM_TIME = 0.3f;
	
	private Vector3 base_scale = new Vector3(1,1,1);
	private Vector3 add_scale = new Vector3(0.5f,0.5f,1);
	
	
	
	void initialize(){
		isInitialized = true;
	}
	
	void Start () {
	}
	
	void Update () {
		if(!isInitialized){
			initialize();
		}
		// Clamping at zero keeps the scale exactly at base_scale until the next enable.
		time -= Time.deltaTime;
		if(time < 0){
			time = 0;
		}
		float r = time / totalTime;
		r = r * r;
		transform.localScale = base_scale + r * add_scale;
	}
	
	void OnEnable () {
		if(!isInitialized){
			initialize();
		}
		time = ANIM_TIME;
		totalTime = ANIM_TIME;
		transform.localScale = base_scale + add_scale;
	}
}
