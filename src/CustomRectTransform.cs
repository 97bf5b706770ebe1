/*
 * Measures the extent of a UI hierarchy from RectTransform anchored positions and sizes. Each
 * method scans this object and its children with GetComponentsInChildren, which includes the
 * object itself. Each rectangle is treated as centred on its anchored position, spanning half its
 * size each way. Bounds start at zero, so the measured box always contains the origin.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomRectTransform : MonoBehaviour {

       public CustomRectTransform()
       { }

       // このオブジェクト及びその子オブジェクトに張り付いているRectTransformをスキャンしてSizeDeltaを算出する関数
       public Vector2 GetSizeDelta() {
              Vector2 sd = Vector2.zero;
              float minx = 0f;
              float miny = 0f;
              float maxx = 0f;
              float maxy = 0f;

              // スキャン
              RectTransform[] chldren_rt = this.gameObject.GetComponentsInChildren<RectTransform>();
              if (chldren_rt != null) {
                     // 自分の子供を探査
                     for (int i = 0; i < chldren_rt.Length; i++) {
                            float posx = chldren_rt[i].anchoredPosition.x;
                            float posy = chldren_rt[i].anchoredPosition.y;
                            float half_w = chldren_rt[i].sizeDelta.x * 0.5f;
                            float half_h = chldren_rt[i].sizeDelta.y * 0.5f;

                            // For example, one child at 100,0 sized 50 by 20 widens the box to x
                            // 0..125 and y -10..10, so GetSizeDelta returns 125 by 20.
                            minx = Mathf.Min(minx, posx - half_w);
                            miny = Mathf.Min(miny, posy - half_h);
                            maxx = Mathf.Max(maxx, posx + half_w);
                            maxy = Mathf.Max(maxy, posy + half_h);
                     }
              }

              // 横のサイズを計算
              sd.x = Mathf.Abs(maxx - minx);
              sd.y = Mathf.Abs(maxy - miny);
              return sd;
       }

       // このオブジェクト及びその子オブジェクトに張り付いているRectTransformをスキャンしてTopを算出する関数
       public float GetTopSize()
       {
              float topSize = 0f;
              float maxy = 0f;

              // スキャン
              RectTransform[] chldren_rt = this.gameObject.GetComponentsInChildren<RectTransform>();
              if (chldren_rt != null)
              {
                     // 自分の子供を探査
                     for (int i = 0; i < chldren_rt.Length; i++)
                     {
                            float posy = chldren_rt[i].anchoredPosition.y;
                            float half_h = chldren_rt[i].sizeDelta.y * 0.5f;

                            maxy = Mathf.Max(maxy, posy + half_h);
                     }
              }

              RectTransform rt = this.gameObject.GetComponent<RectTransform>();
              // The result is the highest edge found, which is never below zero since maxy starts
              // there. A child at y 40 with height 30 gives 55.
              topSize = Mathf.Max(maxy, rt.anchoredPosition.y + (rt.sizeDelta.y * 0.5f));

              return Mathf.Abs(topSize);
       }

       // このオブジェクト及びその子オブジェクトに張り付いているRectTransformをスキャンしてBottomを算出する関数
       public float GetBottomSize()
       {
              float bottomSize = 0f;
              float miny = 0f;

              // スキャン
              RectTransform[] chldren_rt = this.gameObject.GetComponentsInChildren<RectTransform>();
              if (chldren_rt != null)
              {
                     // 自分の子供を探査
                     for (int i = 0; i < chldren_rt.Length; i++)
                     {
                            float posy = chldren_rt[i].anchoredPosition.y;
                            float half_h = chldren_rt[i].sizeDelta.y * 0.5f;

                            miny = Mathf.Min(miny, posy - half_h);
                     }
              }

              RectTransform rt = this.gameObject.GetComponent<RectTransform>();
              // This mirrors GetTopSize: it finds the lowest edge, which is at most zero, and
              // returns it as a positive distance. A child at y -40 with height 30 gives 55.
              bottomSize = Mathf.Min(miny, rt.anchoredPosition.y - (rt.sizeDelta.y * 0.5f));

              return Mathf.Abs(bottomSize);
       }
}
