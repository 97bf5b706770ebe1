/*
 * Moves its GameObject once, at Start, to a point fixed relative to the edges of the main
 * orthographic camera's view, so the layout follows the screen's aspect ratio. Each axis is picked
 * from the reference point's column or row and then shifted by Distance, and a frozen axis keeps
 * its placed value. Edges are measured from the world origin, because the camera's own position is
 * not added. The result is stored so PositionReset can put the object back later.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 座標をデバイスに合わせた位置に自動で調整するスクリプト
/// </summary>
public class AutoLayout : MonoBehaviour
{
    /// <summary>
    /// 位置を指定するのに必要
    /// </summary>
    public enum ReferencePointID
    {
        /// <summary>
        /// The values are laid out as a 3x3 grid read left to right, top to bottom, and Start tests
        /// the column and the row as separate groups.
        /// </summary>
        LeftTop   = 1,
        CenterTop = 2,
        RightTop  = 3,
        LeftCenter   = 4,
        CenterCenter = 5,
        RightCenter  = 6,
        LeftBottom   = 7,
        CenterBottom = 8,
        RightBottom  = 9,
    }

    /// <summary>
    /// 座標を固定するかどうか(X軸の位置を変更しない)
    /// </summary>
    public bool IsFreezeX;

    /// <summary>
    /// 座標を固定するかどうか(Y軸の位置を変更しない)
    /// </summary>
    public bool IsFreezeY;

    /// <summary>
    /// 位置指定するのに利用するポイント
    /// </summary>
    public ReferencePointID ReferencePoint = AutoLayout.ReferencePointID.CenterCenter;

    /// <summary>
    /// ポイントからのずれ
    /// </summary>
    public Vector3 Distance = Vector3.zero;

    /// <summary>
    /// オブジェクトの位置
    /// </summary>
    private Vector3 objectPosition = Vector3.zero;

    public void Start()
    {
        // X座標固定の場合
        if ( this.IsFreezeX == true ) {
            // A frozen axis keeps the coordinate from the scene, and Distance for that axis is
            // ignored.
            objectPosition.x = this.gameObject.transform.position.x;
        } 
        // 左寄せ
        else if ( ( this.ReferencePoint == ReferencePointID.LeftTop ) || ( this.ReferencePoint == ReferencePointID.LeftCenter ) || ( this.ReferencePoint == ReferencePointID.LeftBottom ) ) {
            // Half the visible width is orthographicSize times the aspect ratio. For example, size
            // 5 on a 1920x1080 screen gives about -8.89 plus Distance.x. The float cast keeps the
            // width/height division from truncating to an integer.
            objectPosition.x = -( Camera.main.orthographicSize * ( (float)Screen.width / Screen.height ) ) + this.Distance.x;
        } 
        // 中寄せ
        else if ( ( this.ReferencePoint == ReferencePointID.CenterTop ) || ( this.ReferencePoint == ReferencePointID.CenterCenter ) || ( this.ReferencePoint == ReferencePointID.CenterBottom ) ) {
            objectPosition.x = this.Distance.x;
        }
        // 右寄せ
        else if ( ( this.ReferencePoint == ReferencePointID.RightTop ) || ( this.ReferencePoint == ReferencePointID.RightCenter ) || ( this.ReferencePoint == ReferencePointID.RightBottom ) ) {
            objectPosition.x = ( Camera.main.orthographicSize * ( (float)Screen.width / Screen.height ) ) + this.Distance.x;
        }

        // Y座標固定の場合
        if ( this.IsFreezeY == true ) {
            objectPosition.y = this.gameObject.transform.position.y;
        } 
        // 上寄せ
        else if ( ( this.ReferencePoint == ReferencePointID.LeftTop ) || ( this.ReferencePoint == ReferencePointID.CenterTop ) || ( this.ReferencePoint == ReferencePointID.RightTop ) ) {
            // orthographicSize is half the visible height, so the top edge sits at +size and the
            // bottom edge at -size.
            objectPosition.y = Camera.main.orthographicSize + this.Distance.y;
        } 
        // 中寄せ
        else if ( ( this.ReferencePoint == ReferencePointID.LeftCenter ) || ( this.ReferencePoint == ReferencePointID.CenterCenter ) || ( this.ReferencePoint == ReferencePointID.RightCenter ) ) {
            objectPosition.y = this.Distance.y;
        }
        // 下寄せ
        else if ( ( this.ReferencePoint == ReferencePointID.LeftBottom ) || ( this.ReferencePoint == ReferencePointID.CenterBottom ) || ( this.ReferencePoint == ReferencePointID.RightBottom ) ) {
            objectPosition.y = -Camera.main.orthographicSize + this.Distance.y;
        }

        // Z座標はそのまま
        objectPosition.z = this.gameObject.transform.position.z;

        // 設定した座標に移動
        this.PositionReset();
    }

    /// <summary>
    ///　設定した座標に移動
    /// </summary>
    public void PositionReset () 
    {
        // Reapplies the position computed in Start. If it is called before Start, it moves the
        // object to the origin, because objectPosition starts at zero.
        this.gameObject.transform.position = objectPosition;
    }
}
