/*
 * Repeats an expand-and-fade on a UI Image while active. Each second, X and Y scale grow by
 * addScaleX and addScaleY and alpha falls by subAlpha. When alpha reaches zero, scale and alpha
 * restart at 1. ChangeActive turns the loop on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryButtonAnimation : MonoBehaviour{

	private bool isStart = false, isActive = false;
	public bool IsDefaultStart = false;

	private float scaleX = 1f, scaleY = 1f;
	private float colorAlpha = 1f;
	public float addScaleX = 0.2f, addScaleY = 1f;
	public float subAlpha = 2f;

	public StoryButtonAnimation(){}

	public void Start(){

		// isStart is set by ChangeActive, so a call made before Start keeps its state and is not
		// replaced by IsDefaultStart.
		if (!isStart) {
			gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
			ChangeActive (IsDefaultStart);
		}

	}

	/// <summary>
	/// アニメーションのスイッチ
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void ChangeActive(bool flag){

		isStart = true;
		isActive = flag;

		scaleX = 1f;
		scaleY = 1f;

		if (flag) {
			colorAlpha = 1f;
			gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else{
			// Turning off hides the image but leaves the last scale in place.
			colorAlpha = 0f;
			gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
		}

	}

	public void Update(){

		if (isActive) {

			float da = Time.deltaTime;

			scaleX += addScaleX * da;
			scaleY += addScaleY * da;

			colorAlpha -= subAlpha * da;
			// With the defaults a cycle lasts 0.5 s, so the image reaches scale (1.1, 1.5) before
			// each reset.
			if (colorAlpha <= 0f) {

				scaleX = 1f;
				scaleY = 1f;

				colorAlpha = 1f;
			}

			gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f, colorAlpha);
			gameObject.transform.localScale = new Vector3 (scaleX, scaleY, 1f);
		}
	}
	
}
