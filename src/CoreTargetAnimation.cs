/*
 * Slides a target marker out and back in with a small bounce. Each enable places it 420 units
 * right (type 0) or left (type 1) of its captured base and holds it there for a wait. The wait is
 * 0.6 seconds, or 0.3 if SetSpeedType(1) was called before enabling, and the marker then animates
 * over 0.2 or 0.1 seconds. Type 0 plays revol2 on the frame the wait ends.
 */
using UnityEngine;

public class CoreTargetAnimation : MonoBehaviour
{

    //SEの演奏クラスを格納する
    CRIManager criManagerComponent;

    //各待ち時間
    private float wait_timer = 0.0f;

    //円から広がるか戻るかのタイプ
    public int type = 0;

    //アニメーションのスピード
    private int speedType = 0;

    private bool isInitialized = false;

    //違いを表す位置の初期値、スタート地点の位置
    private Vector3 base_position = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 add_position1 = new Vector3(420.0f, 0.0f, 0.0f);
    private Vector3 add_position2 = new Vector3(-420.0f, 0.0f, 0.0f);

    //時間
    private float time = 0.15f;
    private float totalTime = 0.15f;

    // Use this for initialization
    private void initialize()
    {
        //SEの演奏クラスを格納する
        criManagerComponent = GameObject.Find("/MainFrame").GetComponentInChildren<CRIManager>();

        base_position = transform.localPosition;

        isInitialized = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Update never calls initialize, so the sound manager and base position come only from
        // OnEnable.
        if (wait_timer > 0.0f)
        {
            wait_timer -= Time.deltaTime;

            if (wait_timer <= 0.0f)
            {
                if (type == 0)
                {
                    //SEを演奏する
                    criManagerComponent.PlaySE("revol2");
                }
            }
            return;
        }

        time -= Time.deltaTime;

        if (time < 0.0f)
        {
            time = 0.0f;
        }

        // The remaining fraction r is turned into a piecewise offset. At r 0.5 it is 0.2 (84
        // units), at r 0.2 it is (0.3 - 0.2) * 0.5 = 0.05, and at r 0.05 it is 0.025. So the
        // marker closes to zero at r 0.3, bumps back out to 0.075 at r 0.15, and settles at zero.
        float sin_p = time / totalTime;

        //演出上スケール(sinの形)
        if (sin_p >= 0.3f)
        {
            sin_p -= 0.3f;
        }
        else if(sin_p >= 0.15f)
        {
            //戻るところ
            sin_p -= 0.3f;
            sin_p *= -1.0f;     //戻る
            sin_p *= 0.5f;      //割合
        }
        else
        {
            sin_p *= 0.5f;
        }


        //位置
        if (type == 1)
        {
            transform.localPosition = base_position + (sin_p * add_position2);
        }
        else
        {
            transform.localPosition = base_position + (sin_p * add_position1);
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
            wait_timer = 0.3f;
            time = 0.1f;
            totalTime = 0.1f;
        }
        else
        {
            wait_timer = 0.6f;
            time = 0.2f;
            totalTime = 0.2f;
        }

        //切り替え
        if (type == 1)
        {
            transform.localPosition = base_position + add_position2;
        }
        else
        {
            transform.localPosition = base_position + add_position1;
        }
    }

    public void SetSpeedType(int s_type)
    {
        speedType = s_type;
    }
}
