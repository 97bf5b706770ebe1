/*
 * Loops a pulse on an Image. Each second the y scale grows by 1, x by 0.2, and alpha drops by 2.
 * Once y passes 1.5, after about half a second with alpha near zero, all three values reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class DuelOkAnimation : MonoBehaviour
{

    //初期化値
    private float scale_x = 1.0f;
    private float scale_y = 1.0f;
    private float alpha = 1.0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //拡大しながら不透明度を下げる
        scale_x += 0.2f * Time.deltaTime;
        scale_y += 1.0f * Time.deltaTime;
        alpha -= 2.0f * Time.deltaTime;

        //見えなくなったら初期化
        if (scale_y > 1.5f)
        {
            scale_x = 1.0f;
            scale_y = 1.0f;
            alpha = 1.0f;
        }

        this.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, alpha);
        transform.localScale = new Vector3(scale_x, scale_y, 1.0f);
    }
}
