/*
 * Each enable sets scale to (1.35, 0, 1). Update then eases it back to (1, 1, 1) over 0.1 s with r
 * = (time/0.1)², so the area opens vertically while narrowing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAreaAnimation : MonoBehaviour {

	private bool isInitialized = false;

	private float time = 0.1f;

	private Vector3 base_scale = new Vector3(1,1,1);
	private Vector3 add_scale = new Vector3(0.35f,-1,0);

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
		float r = time / 0.1f;
		r = r * r;
		transform.localScale = base_scale + r * add_scale;
	}

	void OnEnable () {
		if(!isInitialized){
			initialize();
		}
		time = 0.1f;
		transform.localScale = base_scale + add_scale;
	}
}
