/*
 * Destroys its GameObject once a timer set through SetAutoDestroyTimer has counted down by frame
 * time.
 */
using UnityEngine;

public class AutoDestroyController : MonoBehaviour
{
    float autoDestroyTimer;

    public void SetAutoDestroyTimer(float value)
    {
        autoDestroyTimer = value;
    }

    // Update is called once per frame
    public void Update()
    {
        // A zero or negative timer means the countdown is off, so nothing happens.
        if (0 < autoDestroyTimer)
        {
            autoDestroyTimer -= Time.deltaTime;
            if (autoDestroyTimer <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
