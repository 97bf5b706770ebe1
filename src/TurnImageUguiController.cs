/*
 * Shows turn numbers 1 to 10 from TurnSprite, using index turn-1 with clamping. Each SetTurn plays
 * a 0.3 s pop: Update scales this object down from 1.5 and its turn_mark child down from 1.2, both
 * linearly to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnImageUguiController : MonoBehaviour
{
	public Sprite[] TurnSprite = new Sprite[10];
	public Image DisplayImage;

	private int turn;
	private float time;
	
	// Use this for initialization
	void Start ()
	{
		SetTurnImage(1);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A child named turn_mark must exist, because Find returns null otherwise. The else branch
		// resets both scales on every idle frame.
		if(time > 0)
		{
			time -= Time.deltaTime;
			float r = time / 0.3f;
			transform.localScale = new Vector3(1.0f + 0.5f * r, 1.0f + 0.5f * r, 1.0f);
			transform.Find ("turn_mark").localScale = new Vector3(1.0f + 0.2f * r, 1.0f + 0.2f * r, 1.0f);
		}
		else
		{
			transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			transform.Find ("turn_mark").localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
	}

	void SetTurnImage(int t)
	{
		if (t < 1)	t = 1;
		if (t > 10) t = 10;
		DisplayImage.sprite = TurnSprite[t-1];
	}

	public void SetTurn(int set_turn)
	{
		turn = set_turn;
		SetTurnImage(turn);
		time = 0.3f;
	}
}
