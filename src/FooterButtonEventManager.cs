/*
 * Drives a footer button's look from an event flag. ChangeEventState swaps the button's normal and
 * pressed sprites and shows or hides a billboard image. While the event and blinking are both on,
 * Update fades BlinkImage in and out, using the shared blinkTimer and blinkState that
 * ChangeEventState resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class FooterButtonEventManager : MonoBehaviour
{
	public bool IsEvent = false;
	public Sprite NormalSprite = null;
	public Sprite NormalONSprite = null;
	public Sprite EventSprite = null;
	public Sprite EventONSprite = null;
	public Image EventBillboardImage = null;
	public Image ButtonImage = null;
	public Button ButtonComponent = null;	// スプライト入れ替えの為に必要

	public bool IsBlink = false;
	public Image BlinkImage;

	// 状態取得用のヘルパー
	private int blinkState = 0;
	/// <summary>
	/// Also serves as BlinkImage's alpha, kept between 0 and 1.
	/// </summary>
	private float blinkTimer = 0.0f;
	SpriteState buttonSpriteState = new SpriteState();

	void Start ()
	{
	}

	void Update ()
	{
		// 点滅しているときの処理
		if ( this.IsBlink == true && this.IsEvent == true && this.BlinkImage != null)
		{
			// State 0 fades in and state 1 fades out, each over one second; a timer of 0.9 plus a
			// 0.3 frame clamps to 1 and switches to fading out.
			if ( this.blinkState == 0 )
			{
				this.blinkTimer += Time.deltaTime;

				if ( 1.0f <= this.blinkTimer )
				{
					this.blinkTimer = 1.0f;
					this.blinkState = 1;
				}
			}
			else
			{
				this.blinkTimer -= Time.deltaTime;

				if ( this.blinkTimer <= 0.0f )
				{
					this.blinkTimer = 0.0f;
					this.blinkState = 0;
				}
			}

			BlinkImage.color = new Color(1.0f,1.0f,1.0f, this.blinkTimer);
		}
	}

	public void ChangeEventState(bool flag)
	{
		this.IsEvent = flag;

		if (IsEvent == false)
		{
			ButtonImage.sprite = NormalSprite;
			buttonSpriteState.pressedSprite = NormalONSprite;
			// SpriteState is a struct, so the edited copy must be assigned back to the Button.
			this.ButtonComponent.spriteState = buttonSpriteState;

			EventBillboardImage.color = new Color(EventBillboardImage.color.r,EventBillboardImage.color.g,EventBillboardImage.color.b, 0f);		// 透明に

			if ( this.IsBlink == true && this.BlinkImage != null )
			{
				// The next blink starts fully transparent and fading in.
				this.blinkTimer = 0.0f;
				this.blinkState = 0;
				BlinkImage.color = new Color(1.0f,1.0f,1.0f, 0.0f);
			}
		}
		else if ( IsBlink == false )
		{
			if (this.IsEvent)
			{
				ButtonImage.sprite = EventSprite;
				buttonSpriteState.pressedSprite = EventONSprite;
				this.ButtonComponent.spriteState = buttonSpriteState;
				// Alpha 1 makes the billboard visible without changing its color.
				EventBillboardImage.color = new Color(EventBillboardImage.color.r,EventBillboardImage.color.g,EventBillboardImage.color.b, 1f);
			}
			else
			{
				ButtonImage.sprite = NormalSprite;
				buttonSpriteState.pressedSprite = NormalONSprite;
				this.ButtonComponent.spriteState = buttonSpriteState;
				EventBillboardImage.color = new Color(EventBillboardImage.color.r,EventBillboardImage.color.g,EventBillboardImage.color.b, 0f);
			}
		}
	}
}
