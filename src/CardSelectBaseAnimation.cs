using UnityEngine;
using UnityEngine.UI;

public class CardSelectBaseAnimation : MonoBehaviour
{
	float timer;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer += Time.deltaTime;
		// Alpha swings between 0.2 and 1.0, one cycle about every 1.57 s.
		float a = 0.4f*Mathf.Sin (timer*4.0f) + 0.6f;
		GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, a);
	}
}
