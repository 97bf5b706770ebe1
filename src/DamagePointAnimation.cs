/*
 * Pops up a damage number. Each enable shrinks it to zero scale, so it stays hidden through a 0.45
 * second wait. On the frame the wait ends it plays hit2 if isCritical is set, or hit1 otherwise.
 * Over the next 0.15 seconds it spins and shrinks into its resting pose, using world Euler angles.
 */
using UnityEngine;

public class DamagePointAnimation : MonoBehaviour
{

    //SEの演奏クラスを格納する
    CRIManager criManagerComponent;

    //フェードインかフェードアウトか
    public int type = 0;

    //クリティカルヒットのSEを鳴らすため
    public bool isCritical = false;

    private bool isInitialized = false;

    //時間
    private float time = 0.15f;
    private float waitTime = 0.15f;

    //違いを表す回転、スケールの初期値
    private Vector3 base_rotation0 = new Vector3(0.0f, 0.0f, -20.0f);
    private Vector3 add_rotation0 = new Vector3(0.0f, 0.0f, 90.0f);
    private Vector3 base_rotation1 = new Vector3(0.0f, 0.0f, 20.0f);
    private Vector3 add_rotation1 = new Vector3(0.0f, 0.0f, -90.0f);

    private Vector3 base_scale = new Vector3(1.2f, 1.2f, 1.0f);
    private Vector3 add_scale = new Vector3(1.5f, 1.5f, 1.0f);
    private Vector3 zero_scale = new Vector3(0.0f, 0.0f, 1.0f);

    // Use this for initialization
    private void initialize()
    {
        //SEの演奏クラスを格納する
        criManagerComponent = GameObject.Find("/MainFrame").GetComponentInChildren<CRIManager>();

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
                if (isCritical == true)
                {
                    //SEを演奏する
                    criManagerComponent.PlaySE("hit2");
                }
                else
                {
                    //SEを演奏する
                    criManagerComponent.PlaySE("hit1");
                }
            }
            return;
        }

        time -= Time.deltaTime;

        if (time < 0.0f)
        {
            time = 0.0f;
        }

        // The remaining fraction is squared. At time 0.075 it is 0.25, so type 0 sits at z -20 +
        // 22.5 = 2.5 degrees with scale 1.575. At the start, type 0 is at 70 degrees and type 1 at
        // -70, both at scale 2.7.
        float sin_p = time / 0.15f;
        sin_p = sin_p * sin_p;

        if (type == 1)
        {
            transform.eulerAngles = base_rotation1 + (sin_p * add_rotation1);
        }
        else
        {
            transform.eulerAngles = base_rotation0 + (sin_p * add_rotation0);
        }
        transform.localScale = base_scale + (sin_p * add_scale);
    }

    void OnEnable()
    {
        if (isInitialized == false)
        {
            initialize();
        }

        time = 0.15f;
        // This 0.45 wait, not the field's 0.15 initial value, is what applies, since OnEnable runs
        // before the first Update.
        waitTime = 0.45f;

        transform.localScale = zero_scale;
    }
}
