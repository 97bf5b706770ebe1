/*
 * On enable the object jumps 20 units above the local position captured the first time it was
 * enabled, and Update then eases it back down over 0.15 seconds.
 */
using UnityEngine;

public class CardTextAnimation : MonoBehaviour
{
    private bool isInitialized = false;

    private Vector3 base_position = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 position0 = new Vector3(0.0f, 20.0f, 0.0f);

    private float time = 0.15f;

    // Use this for initialization
    private void initialize()
    {
        base_position = transform.localPosition;

        isInitialized = true;
    }

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (isInitialized == false)
        {
            initialize();
        }

        time -= Time.deltaTime;

        if (time < 0.0f)
        {
            time = 0.0f;
        }

        // The remaining fraction is squared, so at time 0.075 it is 0.25 and the offset is 5
        // units. Once time is clamped at 0, the offset stays at zero.
        float sin_p = time / 0.15f;
        sin_p = sin_p * sin_p;

        transform.localPosition = base_position + (sin_p * position0);
    }

    private void OnEnable()
    {
        if (isInitialized == false)
        {
            initialize();
        }


        time = 0.15f;
        transform.localPosition = base_position + position0;
    }


}
