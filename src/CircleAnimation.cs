using UnityEngine;

public class CircleAnimation : MonoBehaviour
{
    /// <summary>
    /// Angle is kept here rather than read back, so it grows without wrapping; the transform maps
    /// it to the shown rotation.
    /// </summary>
    private Vector3 rotation = new Vector3(0.0f, 0.0f, 0.0f);

    //定数。回転速度
    public float speed;

    // Update is called once per frame
    void Update()
    {
        float deltaTime = Time.deltaTime;
        Vector3 add = new Vector3(0, 0, deltaTime * speed);
        // Degrees per second; a negative speed turns the other way.
        rotation += add;

        //回転
        transform.localEulerAngles = rotation;
    }
}
