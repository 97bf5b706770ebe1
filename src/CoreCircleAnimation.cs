/*
 * Drives a ring of images through two phases that share one timer. Each enable plays the revol1
 * sound, waits 0.1 seconds, then slides the object over 0.15 seconds from 960 units below (type 0)
 * or above (type 1) to its captured base position at full size and opacity. StartFinishAnimation
 * reuses the same Update: after a 0.7 second wait it holds position and, over 0.3 seconds, grows
 * the object to three times size while fading all three images to transparent. Position, scale and
 * colour are each a start value plus an animated fraction of a delta, and each phase only swaps
 * those deltas.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoreCircleAnimation : MonoBehaviour
{

    //SEの演奏クラスを格納する
    CRIManager criManagerComponent;

    //各待ち時間
    private float wait_timer = 0.0f;

    //円に入っている文字が縦か横か
    public int type = 0;

    private bool isInitialized = false;

    //アニメーションさせるとき
    public Image circle_image;
    public Image target1_image;
    public Image target2_image;

    //違いを表す位置、スケール、色情報の初期値、スタート地点の位置
    private Vector3 base_position = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 add_position0 = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 add_position1 = new Vector3(0.0f, -960.0f, 0.0f);
    private Vector3 add_position2 = new Vector3(0.0f, 960.0f, 0.0f);
    private Vector3 position0 = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 position1 = new Vector3(0.0f, 0.0f, 0.0f);

    //スケールの情報
    private Vector3 base_scale = new Vector3(1.0f, 1.0f, 1.0f);
    private Vector3 add_scale0 = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 add_scale1 = new Vector3(2.0f, 2.0f, 0.0f);
    private Vector3 scale0 = new Vector3(1.0f, 1.0f, 1.0f);
    private Vector3 scale1 = new Vector3(0.0f, 0.0f, 0.0f);

    //カラーの情報
    private Color base_color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    private Color add_color0 = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    private Color add_color1 = new Color(0.0f, 0.0f, 0.0f, -1.0f);
    private Color color0 = new Color(1.0f, 1.0f, 1.0f);
    private Color color1 = new Color(0.0f, 0.0f, 0.0f);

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
        if (isInitialized == false)
        {
            initialize();
        }

        // The wait returns before any animation, so even the frame on which it runs out leaves the
        // object untouched.
        if (wait_timer > 0.0f)
        {
            wait_timer -= Time.deltaTime;
            return;
        }

        time -= Time.deltaTime;

        if (time < 0.0f)
        {
            time = 0.0f;
        }

        // sin_p falls from 1 to 0 as time runs out. Position uses it directly, while scale and
        // colour use 1 minus it and so move toward their end values. In the finish phase at time
        // 0.15, sin_p is 0.25, giving scale 2.5 and alpha 0.25. In the intro phase the scale and
        // colour deltas are zero, so neither changes.
        float sin_p = time / totalTime;
        sin_p = sin_p * sin_p;

        //位置
        if (type == 1)
        {
            transform.localPosition = base_position + (sin_p * position1);
        }
        else
        {
            transform.localPosition = base_position + (sin_p * position0);
        }

        //スケール
        transform.localScale = (scale0 + ((1 - sin_p) * scale1));

        //カラー
        circle_image.color = (color0 + ((1 - sin_p) * color1));
        target1_image.color = (color0 + ((1 - sin_p) * color1));
        target2_image.color = (color0 + ((1 - sin_p) * color1));

        return;
    }

    private void OnEnable()
    {
        if (isInitialized == false)
        {
            initialize();
        }

        wait_timer = 0.1f;

        //位置
        time = 0.15f;
        totalTime = 0.15f;

        //スケール
        scale0 = base_scale;
        scale1 = add_scale0;
        transform.localScale = scale0;

        //カラー
        color0 = base_color;
        color1 = add_color0;
        circle_image.color = color0;
        target1_image.color = color0;
        target2_image.color = color0;

        //切り替え
        if (type == 1)
        {
            position1 = add_position2;
            transform.localPosition = base_position + position1;
        }
        else
        {
            // Only the field for the current type is set, since Update reads position1 for type 1
            // and position0 otherwise.
            position0 = add_position1;
            transform.localPosition = base_position + position0;
        }

        //SEを演奏する
        criManagerComponent.PlaySE("revol1");

        return;
    }

    public void StartFinishAnimation()
    {
        // Timing and deltas are replaced while the object stays enabled. Both position deltas are
        // zeroed, so the finish keeps the object at base_position.
        wait_timer = 0.7f;
        time = 0.3f;
        totalTime = 0.3f;

        scale0 = base_scale;
        scale1 = add_scale1;
        transform.localScale = scale0;

        color0 = base_color;
        color1 = add_color1;
        circle_image.color = color0;
        target1_image.color = color0;
        target2_image.color = color0;

        position0 = add_position0;
        position1 = add_position0;

        return;
    }
}
