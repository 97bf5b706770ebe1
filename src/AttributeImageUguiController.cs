/*
 * Shows an attribute icon on a UI Image, or hides it for negative values, and keeps the value that
 * was set so GetAttribute can return it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttributeImageUguiController : MonoBehaviour
{
	public Image DisplayImage;
	public Sprite[] AttributeSprite = new Sprite[3];
	private int attribute;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	// 属性画像の決定
	void SetAttributeImage(int s)
	{
		if (s < 0) {
			// 非表示
			DisplayImage.enabled = false;
			return;
		}
		
		// Only the shown sprite is clamped. SetAttribute(5) shows sprite 2, but GetAttribute still
		// returns 5.
		if (s > 2) {
			s = 2;
		}
		
		DisplayImage.sprite = AttributeSprite[s];
		DisplayImage.enabled = true;
	}
	
	public void SetAttribute(int set_attribute) {
		attribute = set_attribute;
		SetAttributeImage(attribute);
	}
	
	public int GetAttribute() {
		return attribute; 
	}
}
