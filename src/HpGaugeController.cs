/*
 * Moves a horizontal HP bar so its x position encodes a fraction, x = -453 + 430 * fraction, with
 * values clamped only above 1. SetHp with one argument moves the bar at once. With a duration,
 * Update slides this bar linearly from the old fraction to the new one, while every frame the
 * sibling named hp_bar2 under the same parent is set straight to the target fraction. GetHp
 * returns the target, not the value currently shown.
 */
using UnityEngine;

public class HpGaugeController : MonoBehaviour
{

    //体力の割合
    private float hp_percent;
    //以前の体力の割合
    private float old_hp_percent;
    //変わっている体力の割合
    private float disp_hp_percent;
    //体力の減る割合
    private float timer;
    //体力の減る量
    private float change_time;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (change_time > 0.0f)
        {
            timer += Time.deltaTime;

            if (timer >= change_time)
            {
                timer = 0.0f;
                change_time = 0.0f;
                disp_hp_percent = hp_percent;
            }
            else
            {
                // This is linear: going from 0.8 to 0.4 over 1 second, at 0.25 seconds the shown
                // fraction is 0.7.
                disp_hp_percent = old_hp_percent + (((hp_percent - old_hp_percent) * timer) / change_time);
            }

            SetHpImage(disp_hp_percent);
        }

        //水色のゲージを書くようのコードです。まずは左端の位置を求める。
        float start_hp2 = -453.0f + (430.0f * hp_percent);

        Vector3 back_gauge = transform.parent.Find("hp_bar2").localPosition;
        back_gauge.x = start_hp2;
        transform.parent.Find("hp_bar2").localPosition = back_gauge;
    }

    //ライフゲージの表示を画像で行う
    private void SetHpImage(float p)
    {

        //まずは左端の位置を求める
        float start_hp = -453.0f + (430.0f * p);
        // A fraction of 1 puts the bar at -23, 0.5 at -238, and 0 at -453.
        Vector3 pos = transform.localPosition;
        pos.x = start_hp;
        transform.localPosition = pos;
    }

    //体力の表示割合を設定する
    public void SetHp(float set_hp)
    {
        if (set_hp > 1.0f)
        {
            set_hp = 1.0f;
        }

        timer = 0.0f;
        change_time = 0.0f;
        old_hp_percent = hp_percent;
        hp_percent = set_hp;
        disp_hp_percent = hp_percent;
        SetHpImage(disp_hp_percent);
    }

    //体力の表示割合を指定した時間を減らして表示設定する。
    public void SetHp(float set_hp, float time)
    {
        if (set_hp > 1.0f)
        {
            set_hp = 1.0f;
        }

        if (set_hp != hp_percent)
        {
            timer = 0.0f;
            change_time = time;
            old_hp_percent = hp_percent;
            hp_percent = set_hp;
        }
    }

    //体力の表示割合を取得する
    public float GetHp()
    {
        return hp_percent;
    }
}
