/*
 * Slides a deck in sideways. Each enable places it 400 units left (type 0) or right (type 1) of
 * the position captured on first enable, and Update eases it back over 0.3 seconds using the
 * squared remaining fraction.
 */
using UnityEngine;

public class DeckSelectAnimation : MonoBehaviour
{
    //違いを表す位置、スケール、色情報の初期値、スタート地点の位置
    private Vector3 base_position = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 position0 = new Vector3(-400.0f, 0.0f, 0.0f);
    private Vector3 position1 = new Vector3(400.0f, 0.0f, 0.0f);

    //デッキを左から入れる場合は0、右から入れる場合は1
    public int type = 0;

    private bool isInitialized = false;

    //時間
    private float time = 0.4f;
    private float totalTime = 0.4f;

    // Use this for initialization
    private void initialize()
    {
        base_position = transform.localPosition;

        isInitialized = true;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isInitialized == false)
        {
            initialize();
        }

        time -= Time.deltaTime;

        if (time < 0.0f)
        {
            time = 0.0f;
        }

        // At time 0.15 of 0.3 the fraction is 0.5, which squares to 0.25, so the deck is 100 units
        // from its base.
        float sin_p = time / totalTime;
        sin_p = sin_p * sin_p;

        if (type == 1)
        {
            transform.localPosition = base_position + (sin_p * position1);
        }
        else
        {
            transform.localPosition = base_position + (sin_p * position0);
        }
    }

    void OnEnable()
    {
        if (isInitialized == false)
        {
            initialize();
        }

        // totalTime follows time so the fraction starts at exactly 1.
        time = 0.3f;
        totalTime = time;

        if (type == 1)
        {
            transform.localPosition = base_position + position1;
        }
        else
        {
            transform.localPosition = base_position + position0;
        }
    }
}
