using UnityEngine;

public class AttributeImageController : MonoBehaviour
{
	public SpriteRenderer DisplayImage;
	public Sprite[] AttributeSprite = new Sprite[3];
	private int attribute;

	// Use this for initialization
	void Start ()
	{
		// Shows the image for the stored attribute, so a SetAttribute call made before Start
		// is kept.
		SetAttributeImage (attribute);
	}

	// Update is called once per frame
	void Update ()
	{
	}

	// 属性画像の決定
	void SetAttributeImage(int s)
	{
		// A negative value hides the image. Values above 2 show sprite 2, so AttributeSprite needs
		// three entries.
		if (s < 0) {
			// 非表示
			DisplayImage.enabled = false;
			return;
		}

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
}
