/*
 * Moves a header between its captured base position and a spot 200 units above it. Each motion
 * stores an anchor in position0 and a delta in position1. Every frame the object sits at the
 * anchor plus the squared remaining fraction of the delta, so it comes to rest on the anchor.
 * OnEnable drops the header in from above over 0.3 seconds after wait_time. startAppearAnimation
 * does the same with no wait, and startHideAnimation lifts it away to the upper spot.
 */
using UnityEngine;

public class HeaderAnimation : MonoBehaviour
{
    //各待ち時間
    public float wait_time = 0;
    private float wait_timer = 0;

    private bool isInitialized = false;

    //時間
    private float time = 0;
    private float totalTime = 0.3f;
    private Vector3 base_position = new Vector3(0.0f, 0.0f, 0.0f);         //元の位置から
    private Vector3 add_position = new Vector3(0.0f, 200.0f, 0.0f);    //出分ずらす
    private Vector3 start_add_position = new Vector3(0.0f, 200.0f, 0.0f);    //出分ずらす
    private Vector3 position0 = new Vector3(0.0f, 0.0f, 0.0f); //加えるポジション
    private Vector3 position1 = new Vector3(0.0f, 0.0f, 0.0f); //加えるポジション 数字が大きく動く

    // Use this for initialization
    private void initialize()
    {
        //元の位置を保存する
        base_position = transform.localPosition;

        position0 = base_position;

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

        // The start methods leave this wait alone, so a motion started while it runs begins only
        // once the wait has elapsed.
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

        // totalTime comes from animationTime in the start methods and must be positive, or this
        // becomes zero divided by zero.
        float sin_p = time / totalTime;
        sin_p = sin_p * sin_p;

        transform.localPosition = position0 + (sin_p * position1);
    }

    public void startHideAnimation(float animationTime)
    {
        if (isInitialized == false)
        {
            initialize();
        }
        totalTime = animationTime;

        time = animationTime;
        position0 = base_position + add_position;
        position1 = -add_position;
        // The hide motion begins at the base. At fraction 0.25, halfway in, it is 150 units above
        // the base, and it ends 200 above.
        transform.localPosition = position0 + position1;
    }

    public void startAppearAnimation(float animationTime)
    {
        if (isInitialized == false)
        {
            initialize();
        }
        totalTime = animationTime;

        time = animationTime;
        position0 = base_position;
        position1 = add_position;
        transform.localPosition = position0 + position1;
    }

    //オブジェクトをOnに変更した時
    private void OnEnable()
    {
        if (isInitialized == false)
        {
            initialize();
        }

        wait_timer = wait_time;
        totalTime = 0.3f;
        time = 0.3f;
        position0 = base_position;
        position1 = start_add_position;
        transform.localPosition = position0 + position1;
    }
}
