/*
 * A Button that is hit only where the screen point, mapped to world space by the event camera,
 * falls inside its Collider2D; with no collider it is never hit.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomButtom : Button, ICanvasRaycastFilter {
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {
        Collider2D col = this.gameObject.GetComponent<Collider2D>();
        if (col == null) {
            return false;
        }

        Vector3 p = eventCamera.ScreenToWorldPoint(sp);
        return col.OverlapPoint(p);
    }
}
