/*
 * Shows an experience value as the fill amount of an Image on the same GameObject and keeps the
 * last value set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// EXPゲージを制御するためのスクリプト
/// </summary>
public class ExpGauge : MonoBehaviour {

    private Image gaugeImageComponent;

    private float nowExp;

    // Use this for initialization
    public void Start ()
    {
        gaugeImageComponent = this.gameObject.GetComponent<Image>();
    }

    public void SetExp(float value)
    {
        this.nowExp = value;
        // Before Start has found the Image, the value is only stored.
        if (gaugeImageComponent != null) {
            gaugeImageComponent.fillAmount = this.nowExp;
        }
    }

    public float GetExp()
    {
        return this.nowExp;
    }
}
