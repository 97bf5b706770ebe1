/*
 * Flies a core image into its slot. Each enable plays the crystal_add sound through the CRIManager
 * found under the root MainFrame object and places the object at an offset chosen by type. Every
 * frame after that, it eases back to its captured base position over 0.3 seconds. Types 0 and 1
 * come from above and also shrink from four times size to normal, while types 2 and 3 slide in
 * sideways and leave scale untouched. Any type other than 1, 2 or 3 takes the type 0 path.
 */
using UnityEngine;

public class CoreAddAnimation : MonoBehaviour
{

    //SEの演奏クラスを格納する
    CRIManager criManagerComponent;

    //タイプはどのコア置き場に行くか
    public int type = 0;

    private bool isInitialized = false;

    private Vector3 base_position = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 position0 = new Vector3(200.0f, 600.0f, 0.0f);
    private Vector3 position1 = new Vector3(-200.0f, 600.0f, 0.0f);
    private Vector3 position2 = new Vector3(200.0f, 0.0f, 0.0f);
    private Vector3 position3 = new Vector3(-200.0f, 0.0f, 0.0f);

    private Vector3 base_scale = new Vector3(1.0f, 1.0f, 1.0f);

    private Vector3 scale0 = new Vector3(3.0f, 3.0f, 1.0f);
    private Vector3 scale1 = new Vector3(3.0f, 3.0f, 1.0f);

    private Vector3 base_scale2 = new Vector3(2.0f, 2.0f, 1.0f);

    private Vector3 scale2 = new Vector3(4.0f, 4.0f, 1.0f);
    private Vector3 scale3 = new Vector3(4.0f, 4.0f, 1.0f);

    private float time = 0.3f;

    // Use this for initialization
    private void initialize()
    {
        //SEの演奏クラスを格納する
        criManagerComponent = GameObject.Find("/MainFrame").GetComponentInChildren<CRIManager>();

        // Captured once, at the first enable, before this script has moved the object, so it is
        // the resting slot position.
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

        time -= Time.deltaTime;

        if (time < 0.0f)
        {
            time = 0.0f;
        }

        // The remaining fraction is squared, so at time 0.15 it is 0.25 and a type 0 object sits
        // 50,150 off its slot at scale 1.75.
        float sin_p = time / 0.3f;
        sin_p = sin_p * sin_p;

        if (type == 1)
        {
            transform.localPosition = base_position + (sin_p * position1);
            transform.localScale = base_scale + (sin_p * scale1);
        }
        else if (type == 2)
        {
            transform.localPosition = base_position + (sin_p * position2);
        }
        else if (type == 3)
        {
            transform.localPosition = base_position + (sin_p * position3);
        }
        else
        {
            transform.localPosition = base_position + (sin_p * position0);
            transform.localScale = base_scale + (sin_p * scale0);
        }
    }

    private void OnEnable()
    {
        if (isInitialized == false)
        {
            initialize();
        }

        // Resetting the timer here restarts the fly-in on every enable.
        time = 0.3f;

        if (type == 1)
        {
            transform.localPosition = base_position + position1;
            transform.localScale = base_scale + scale1;
        }
        else if (type == 2)
        {
            transform.localPosition = base_position + position2;
        }
        else if (type == 3)
        {
            transform.localPosition = base_position + position3;
        }
        else
        {
            transform.localPosition = base_position + position0;
            transform.localScale = base_scale + scale0;
        }

        //SEを演奏する
        criManagerComponent.PlaySE("crystal_add");
    }
}
