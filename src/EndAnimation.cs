/*
 * Each enable snaps the object to its resting pose. Update then starts from nearly z 100 degrees
 * and scale 5 and eases back to z -20 and scale 2.5 over 0.15 seconds, using the squared remaining
 * fraction.
 */
using UnityEngine;

public class EndAnimation : MonoBehaviour
{
    private bool isInitialized = false;

    private float time = 0.15f;

    //違いを表す回転、スケールの初期値
    private Vector3 base_rotation = new Vector3(0.0f, 0.0f, -20.0f);
    private Vector3 add_rotation = new Vector3(0.0f, 0.0f, 120.0f);

    private Vector3 base_scale = new Vector3(2.5f, 2.5f, 1.0f);
    private Vector3 add_scale = new Vector3(2.5f, 2.5f, 1.0f);

    // Use this for initialization
    private void initialize()
    {
        isInitialized = true;
    }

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

        // At time 0.075 the fraction is 0.25, giving z -20 + 30 = 10 degrees and scale 3.125.
        float sin_p = time / 0.15f;
        sin_p = sin_p * sin_p;

        transform.eulerAngles = base_rotation + (sin_p * add_rotation);
        transform.localScale = base_scale + (sin_p * add_scale);
    }

    void OnEnable()
    {
        if (isInitialized == false)
        {
            initialize();
        }

        time = 0.15f;

        transform.eulerAngles = base_rotation;
        transform.localScale = base_scale;
    }
}
