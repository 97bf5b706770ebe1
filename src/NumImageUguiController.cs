/*
 * Same counting digit display as the SpriteRenderer version, but for UI Image components. There is
 * one image per decimal place, with DisplayImage[0] as the ones place; leading zeros are hidden
 * and negatives are drawn as 0. SetNum with a time animates the shown value toward the target each
 * frame, while SetNum without one jumps there and cancels any running count.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumImageUguiController : MonoBehaviour {
	public Sprite[] NumberSprite = new Sprite[10];
	public Image[] DisplayImage;

	private int digit;
	private int num = 0;
	private int old_num = 0;
	private int disp_num = 0;
	private float timer = 0.0f;
	private float change_time = 0.0f;

	// Use this for initialization
	void Start () {
		digit = DisplayImage.Length;
		SetNumImage(0);
	}
	// Update is called once per frame
	void Update () {
		if (change_time > 0.0f) {
			timer += Time.deltaTime;
			if (timer >= change_time) {
				timer = 0.0f;
				change_time = 0.0f;
				disp_num = num;
			} else {
				// The integer cast truncates toward zero, so counting from 50 to 0 over 2 s shows
				// 25 at 1 s.
				disp_num = old_num + (int)((num - old_num) * timer / change_time);
			}
			SetNumImage (disp_num);
		}
	}
	void SetNumImage(int n) {
		if(n < 0) {
			n = 0;
		}
		for (int i = digit; i > 0; i--) {
			if( i == 1 ) { //1の位
				DisplayImage[i-1].sprite = NumberSprite[n%10];
				DisplayImage[i-1].enabled = true;
			} else if( n >= (int)Mathf.Pow (10,i-1) ) { //桁数分表示
				DisplayImage[i-1].sprite = NumberSprite[(n/(int)Mathf.Pow (10,i-1))%10];
				DisplayImage[i-1].enabled = true;
			} else { //不要な桁消す
				DisplayImage[i-1].enabled = false;
			}
		}
	}
	public void SetNum(int set_num) {
		timer = 0.0f;
		change_time = 0.0f;
		old_num = num;
		num = set_num;
		disp_num = num;
		SetNumImage (disp_num);
	}
	/// <summary>
	/// Repeating the current target is ignored, so a running count is not restarted.
	/// </summary>
	public void SetNum(int set_num, float time) {
		if(set_num != num) {
			timer = 0.0f;
			change_time = time;
			old_num = num;
			num = set_num;
		}
	}
	public int GetNum() {
		return num;
	}
}
