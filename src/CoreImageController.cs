/*
 * Shows a count, clamped to ten, as that many active image objects. SetCore with one argument
 * redraws at once. With a duration, it only records the old and new counts, and Update steps the
 * shown count between them until the duration passes. HideCore cancels any such transition and
 * hides the leading entries. ImageObject must hold at least ten entries, since every redraw
 * touches indices 0 to 9.
 */
using UnityEngine;

public class CoreImageController : MonoBehaviour {
    
	//コアの数
       private int core;
       //以前のコアの数
       private int old_core;
       //表示設定するコアの数
       private int disp_core;
       //コアの減っている割合
       private float timer;
       //コアの減るまでの時間
       private float change_time; 

       //ライフゲージの円グラフ用イメージを格納する
       public GameObject[] ImageObject = new GameObject[10];

    // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (change_time > 0.0f)
        {
            timer += Time.deltaTime;

            if (timer >= change_time)
            {
                timer = 0.0f;
                change_time = 0.0f;
                disp_core = core;
            }
            else
            {
                // This is a linear step truncated toward zero: going from 8 to 3 over 1 second, at
                // 0.5 seconds it shows 8 + (int)(-2.5) = 6.
                disp_core = old_core + (int)(((float)(core - old_core) * timer) / change_time);
            }

            SetCoreImage(disp_core);
        }
	}

       //ライフゲージの表示を画像で行う
       private void SetCoreImage(int c)
    {
        if (c > 10)
        {
            c = 10;
        }

        for (int i = 0; i < 10; i++)
        {
            if (i < c)
            {
                ImageObject[i].SetActive(true);
            }
            else
            {
                ImageObject[i].SetActive(false);
            }
        }
    }

       //コアの表示割合を設定する
       public void SetCore(int set_core)
    {
        timer = 0.0f;
        change_time = 0.0f;
        old_core = core;
        core = set_core;
        disp_core = core;
        SetCoreImage(disp_core);
    }

       //コアの表示割合を指定した時間を減らして表示設定する。
       public void SetCore(int set_core, float time)
    {
        // A repeat of the current target is ignored. A duration of zero or less stores the new
        // count but never redraws.
        if (set_core != core)
        {
            timer = 0.0f;
            change_time = time;
            old_core = core;
            core = set_core;
        }
    }

       //コアの表示割合を取得する
       public int GetCore()
    {
        return core;
    }

       public void HideCore(int hide_num)
       {
              timer = 0.0f;
              change_time = 0.0f;
              disp_core = core;

              for (int i = 0; i < 10; i++)
              {
                     // Indices from hide_num up to core - 1 stay visible; with core 5 and hide_num
                     // 2, entries 2, 3 and 4 show.
                     if (i < core && i >= hide_num)
                     {
                            ImageObject[i].SetActive(true);
                     }
                     else
                     {
                            ImageObject[i].SetActive(false);
                     }
              }
       }

}
