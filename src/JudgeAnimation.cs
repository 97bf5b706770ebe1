/*
 * Brings a judgement image in from off to the side. Each enable hides it with alpha 0 and places
 * it at a 900,600 offset (type 0) or -900,600 (type 1) at triple scale. After a wait it plays the
 * senko sound, turns opaque on the next frame, and slides and shrinks back to its captured base.
 * SetSpeedType(1) halves both the wait and the travel time, but only OnEnable reads it, so it must
 * be called before enabling.
 */
using UnityEngine;

public class JudgeAnimation : MonoBehaviour
{

    //SEの演奏クラスを格納する
    CRIManager criManagerComponent;

    //タイプは左から入るか右から入るか
    public int type = 0;

    //タイプは早くか遅いか
    private int speedType = 0;

    private bool isInitialized = false;

    private Vector3 base_position = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 position0 = new Vector3(900.0f, 600.0f, 0.0f);
    private Vector3 position1 = new Vector3(-900.0f, 600.0f, 0.0f);

    private Vector3 base_scale = new Vector3(1.0f, 1.0f, 1.0f);

    private Vector3 scale0 = new Vector3(2.0f, 2.0f, 1.0f);
    private Vector3 scale1 = new Vector3(2.0f, 2.0f, 1.0f);

    private float time = 0.3f;
    private float maxTime = 0.3f;

    private float waitTime = 0.7f;

    // Use this for initialization
    private void initialize()
    {
        //SEの演奏クラスを格納する
        criManagerComponent = GameObject.Find("/MainFrame").GetComponentInChildren<CRIManager>();

        base_position = transform.localPosition;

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

        if (waitTime > 0.0f)
        {
            waitTime -= Time.deltaTime;

            if (waitTime <= 0.0f)
            {
                //SEを演奏する
                criManagerComponent.PlaySE("senko");
            }
            return;
        }
        else
        {
            // The image is set back to opaque on every frame after the wait, not only once.
            this.GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }

        time -= Time.deltaTime;

        if (time < 0.0f)
        {
            time = 0.0f;
        }

        float sin_p = time / maxTime;

        // 1 - (1 - r)^2 keeps the image near its start early on and speeds it up toward the base.
        // At r 0.5 the value is 0.75, giving a 675,450 offset and scale 2.5.
        sin_p = 1.0f - ((1.0f - sin_p) * (1.0f - sin_p));

        if (type == 1)
        {
            transform.localPosition = base_position + (sin_p * position1);
            transform.localScale = base_scale + (sin_p * scale1);
        }
        else
        {
            transform.localPosition = base_position + (sin_p * position0);
            transform.localScale = base_scale + (sin_p * scale0);
        }
    }

    void OnEnable()
    {
        if (isInitialized == false)
        {
            initialize();
        }

        if (speedType == 1)
        {
            time = 0.15f;
            waitTime = 0.35f;
        }
        else
        {
            time = 0.3f;
            waitTime = 0.7f;
        }
        // maxTime follows the chosen duration so the fraction starts at exactly 1.
        maxTime = time;

        if (type == 1)
        {
            transform.localPosition = base_position + position1;
            transform.localScale = base_scale + scale1;
        }
        else
        {
            transform.localPosition = base_position + position0;
            transform.localScale = base_scale + scale0;
        }

        this.GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    }

    public void SetSpeedType(int s_type)
    {
        speedType = s_type;
    }
}
