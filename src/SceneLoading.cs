/*
 * Plays full-screen transition overlays (a logo over a black fade, a white flash, two pairs of
 * gate animations, a loading spinner and two connecting spinners) and also drives a resource
 * download progress bar and a battle info panel. Start caches the child objects by hierarchy path.
 * Each public starter method calls hideAll, sets the starting visuals, then sets isFadeIn or
 * isFadeOut and an effectID. Update advances the selected effect every frame and sets effectID
 * back to -1 when it finishes. Callers poll IsFadeIn and IsFadeOut to learn when a phase is over.
 */
using UnityEngine;
using UnityEngine.UI;

using Kayac.Lobi.SDK;


public class SceneLoading : SceneObject
{
	/// <summary>
	/// Selects which effect Update advances: 0 logo over black, 1 white, 2 side gates, 3 top and
	/// bottom gates, 4 loading, 5 full-screen connecting, 6 connecting; -1 means none. Effects 4 to
	/// 6 stay selected after their opening phase, so the spinner keeps turning until the matching
	/// End method runs.
	/// </summary>
	int effectID = -1;

	/// <summary>
	/// Direction of the current effect. Starters set exactly one of these. Update tests isFadeIn
	/// before isFadeOut, so if both are true only the opening branch runs.
	/// </summary>
	bool isFadeIn = false;
	bool isFadeOut = false;

	/// <summary>
	/// Read only in Start, to copy its orthographic size onto sceneCamera.
	/// </summary>
	Camera mainCamera;

	/// <summary>
	/// Countdown in seconds for the short hold phases of effects 4 and 6. Starters and End methods
	/// set it to 0.2.
	/// </summary>
	float workTimer;

	Camera sceneCamera;

	SpriteRenderer logoSpriteRenderer;
	SpriteRenderer fadeBlackSpriteRenderer;
	SpriteRenderer fadeWhiteSpriteRenderer;
	GameObject gateObjectLeft;
	GameObject gateObjectRight;
	/// <summary>
	/// Zero while the closing gates are still moving. It is set to 0.5 once they reach their final
	/// pose, and the close effect ends when it counts back down to zero.
	/// </summary>
	float gateWaitTimer;

	GameObject loadingParentObject;
	GameObject loadingCircleL;
	GameObject loadingCircleS;
	SpriteRenderer loadingSpriteRenderer;
	SpriteRenderer loadingDot01SpriteRenderer;
	SpriteRenderer loadingDot02SpriteRenderer;
	SpriteRenderer loadingDot03SpriteRenderer;

	GameObject connectingParentObject;
	GameObject connectingCircleL;
	GameObject connectingCircleS;
	SpriteRenderer connectingCircleLSpriteRenderer;
	SpriteRenderer connectingCircleSSpriteRenderer;
	SpriteRenderer connectingSpriteRenderer;
	SpriteRenderer connectingDot01SpriteRenderer;
	SpriteRenderer connectingDot02SpriteRenderer;
	SpriteRenderer connectingDot03SpriteRenderer;

	/// <summary>
	/// Shared by the loading dots and the connecting dots. Every 0.3 s the state steps 0, 1, 2, 3,
	/// 0; each step shows one more dot, and state 0 clears all three.
	/// </summary>
	float dotAnimationTimer = 0.0f;
	int dotAnimationState = 0;

	/// <summary>
	/// Set only through ChangeDispStateResourceDownloadProgress. While it is true, Update refreshes
	/// the progress bars every active frame.
	/// </summary>
	bool isDispResourceDownloadProgress = false;
	[SerializeField]
	public Image ResourceDownloadProgressAllImage;
	[SerializeField]
	public Text ResourceDownloadProgressAllText;
	[SerializeField]
	public Image ResourceDownloadProgressNowImage;
	[SerializeField]
	public Text ResourceDownloadProgressNowText;

	/// <summary>
	/// Cached singleton that supplies the queue count and progress fractions for the bars.
	/// </summary>
	ResourceDownloadManager resourceDownloadManagerComponent;


	/// <summary>
	/// Calls base.Start first, then resolves every child by path. Only the two canvases are
	/// null-checked. Any other missing path throws a NullReferenceException here, and every starter
	/// method depends on these references.
	/// </summary>
	public override void Start()
	{
		base.Start();
		sceneCamera    = this.gameObject.transform.Find ("SceneCamera").gameObject.GetComponent<Camera>();
		mainCamera     = Camera.main;
		// Matching the main camera's orthographic size makes the overlay sprites use the same
		// world-to-screen scale as the main scene.
		sceneCamera.orthographicSize = mainCamera.orthographicSize;
		Transform      canvasTran = this.gameObject.transform.Find ("uGUI/Canvas");
		GameObject     canvasObj  = null;
		Canvas         canvas     = null;
		// Canvas and SubCanvas are optional. When present they render through sceneCamera, so the
		// uGUI elements share this overlay's camera.
		if (canvasTran != null) {
			canvasObj = canvasTran.gameObject;
			if (canvasObj != null) {
				canvas    = canvasObj.GetComponent<Canvas>();
				if (canvas != null) {
					canvas.worldCamera = sceneCamera;
				}
			}
		}
		Transform      subCanvasTran = this.gameObject.transform.Find ("uGUI/SubCanvas");
		GameObject     subCanvasObj  = null;
		Canvas         subCanvas     = null;
		if (subCanvasTran != null) {
			subCanvasObj = subCanvasTran.gameObject;
			if(subCanvasObj != null) {
				subCanvas = subCanvasObj.GetComponent<Canvas>();
				if (subCanvas != null) {
					subCanvas.worldCamera = sceneCamera;
				}
			}
		}

		logoSpriteRenderer             = this.gameObject.transform.Find ("Logo").gameObject.GetComponent<SpriteRenderer>();
		fadeBlackSpriteRenderer        = this.gameObject.transform.Find ("FadeBlack").gameObject.GetComponent<SpriteRenderer>();
		fadeWhiteSpriteRenderer        = this.gameObject.transform.Find ("FadeWhite").gameObject.GetComponent<SpriteRenderer>();
		gateObjectLeft                 = this.gameObject.transform.Find ("Gate/GateLeft").gameObject;
		gateObjectRight                = this.gameObject.transform.Find ("Gate/GateRight").gameObject;

		loadingParentObject            = this.gameObject.transform.Find ("Loading").gameObject;
		loadingCircleL                 = this.gameObject.transform.Find ("Loading/CircleL").gameObject;
		loadingCircleS                 = this.gameObject.transform.Find ("Loading/CircleS").gameObject;
		loadingSpriteRenderer          = this.gameObject.transform.Find ("Loading/Loading").gameObject.GetComponent<SpriteRenderer>();
		loadingDot01SpriteRenderer     = this.gameObject.transform.Find ("Loading/Dot1").gameObject.GetComponent<SpriteRenderer>();
		loadingDot02SpriteRenderer     = this.gameObject.transform.Find ("Loading/Dot2").gameObject.GetComponent<SpriteRenderer>();
		loadingDot03SpriteRenderer     = this.gameObject.transform.Find ("Loading/Dot3").gameObject.GetComponent<SpriteRenderer>();

		connectingParentObject         = this.gameObject.transform.Find ("Connecting").gameObject;
		connectingCircleL              = this.gameObject.transform.Find ("Connecting/CircleL").gameObject;
		connectingCircleS              = this.gameObject.transform.Find ("Connecting/CircleS").gameObject;
		// The connecting circles are kept both as GameObjects, rotated through their transforms,
		// and as SpriteRenderers, faded through their colour by effect 5.
		connectingCircleLSpriteRenderer = this.gameObject.transform.Find ("Connecting/CircleL").gameObject.GetComponent<SpriteRenderer>();
		connectingCircleSSpriteRenderer = this.gameObject.transform.Find ("Connecting/CircleS").gameObject.GetComponent<SpriteRenderer>();
		connectingSpriteRenderer       = this.gameObject.transform.Find ("Connecting/Connecting").gameObject.GetComponent<SpriteRenderer>();
		connectingDot01SpriteRenderer  = this.gameObject.transform.Find ("Connecting/Dot1").gameObject.GetComponent<SpriteRenderer>();
		connectingDot02SpriteRenderer  = this.gameObject.transform.Find ("Connecting/Dot2").gameObject.GetComponent<SpriteRenderer>();
		connectingDot03SpriteRenderer  = this.gameObject.transform.Find ("Connecting/Dot3").gameObject.GetComponent<SpriteRenderer>();

		this.resourceDownloadManagerComponent = ResourceDownloadManager.Instance;
	}


	/// <summary>
	/// Adds nothing to the base initialization. Update calls it once, on the first frame.
	/// </summary>
	protected override void initialize()
	{
		base.initialize();
	}


	/// <summary>
	/// Per-frame driver. All rotation steps are per frame and all fades are per second, so spin
	/// speed depends on frame rate while fade durations do not.
	/// </summary>
	public void Update()
	{
		// The first frame only runs initialize and returns, so no effect advances before the
		// second frame. isStartInitialize keeps initialize from running twice.
		if (!isInitialized) {
			if (!isStartInitialize) {
				isStartInitialize = true;
				initialize();
				isInitialized = true;
			}
			return;
		}

		// While the scene is inactive nothing advances: effects, timers and progress bars all
		// freeze where they are.
		if (isActive) {
			// 通常更新処理.

			if (effectID == 0) {
				// スプラッシュロゴフェードイン・フェードアウト処理.

				if (isFadeIn) {
					// フェードイン処理中.

					float  deltaTime          = Time.deltaTime;
					// Black rises at 2.5 per second, reaching 1 in 0.4 s. The logo rises at 5 per
					// second, reaching 1 in 0.2 s, but only starts once black has reached 0.25.
					Color  logoSpriteColor    = logoSpriteRenderer.color;
					Color  fadeBlackColor     = fadeBlackSpriteRenderer.color;

					// フェードブラック表示後ロゴスプライト表示.
					if (0.25f <= fadeBlackColor.a) {
						// The threshold test uses black's alpha from before this frame's increase.
						// At 60 fps black gains about 0.042 per frame and passes 0.25 after 6
						// frames. The logo then takes 12 frames, reaching 1 around frame 18, while
						// black reaches 1 around frame 24, so black sets the end time.
						logoSpriteColor.a    = Mathf.Min(1.0f, logoSpriteColor.a + (5.0f * deltaTime));
					}

					fadeBlackColor.a = Mathf.Min(1.0f, fadeBlackColor.a + (2.5f * deltaTime));

					logoSpriteRenderer.color      = logoSpriteColor;
					fadeBlackSpriteRenderer.color = fadeBlackColor;

					// フェードイン終了.
					if ((1.0f <= logoSpriteColor.a) && (1.0f <= fadeBlackColor.a)) {
						// Mathf.Min clamps both alphas to exactly 1, so these comparisons are
						// certain to succeed eventually.
						isFadeIn = false;
						effectID = -1;
					}
				}
				else if (isFadeOut) {
					// フェードアウト処理中.

					float  deltaTime          = Time.deltaTime;
					Color  logoSpriteColor    = logoSpriteRenderer.color;
					Color  fadeBlackColor     = fadeBlackSpriteRenderer.color;

					// The logo falls at 5 per second (0.2 s) and black at 2.5 per second (0.4 s).
					// Mathf.Max clamps both at exactly 0 so the end test can succeed.
					logoSpriteColor.a    = Mathf.Max(0.0f, logoSpriteColor.a - (5.0f  * deltaTime));
					fadeBlackColor.a     = Mathf.Max(0.0f, fadeBlackColor.a  - (2.5f * deltaTime));

					logoSpriteRenderer.color      = logoSpriteColor;
					fadeBlackSpriteRenderer.color = fadeBlackColor;

					// フェードアウト終了.
					if ((logoSpriteColor.a <= 0.0f) && (fadeBlackColor.a <= 0.0f)) {
						isFadeOut = false;
						effectID  = -1;
					}
				}
			}
			else if (effectID == 1) {
				// 白フェードイン・フェードアウト処理.

				if (isFadeIn) {
					// フェードイン処理中.

					float  deltaTime          = Time.deltaTime;
					Color  fadeWhiteColor     = fadeWhiteSpriteRenderer.color;

					// The white fade-in takes 0.2 s, and the fade-out below runs twice as fast at
					// 10 per second, taking 0.1 s.
					fadeWhiteColor.a     = Mathf.Min(1.0f, fadeWhiteColor.a + (5.0f * deltaTime));

					fadeWhiteSpriteRenderer.color = fadeWhiteColor;

					// フェードイン終了.
					if (1.0f <= fadeWhiteColor.a) {
						isFadeIn = false;
						effectID = -1;
					}
				}
				else if (isFadeOut) {
					// フェードアウト処理中.

					float  deltaTime          = Time.deltaTime;
					Color  fadeWhiteColor     = fadeWhiteSpriteRenderer.color;

					fadeWhiteColor.a     = Mathf.Max(0.0f, fadeWhiteColor.a  - (10.0f * deltaTime));

					fadeWhiteSpriteRenderer.color = fadeWhiteColor;

					// フェードアウト終了.
					if (fadeWhiteColor.a <= 0.0f) {
						isFadeOut = false;
						effectID  = -1;
					}
				}
			}
			else if (effectID == 2) {
				// 画面端のドア演出.

				if (isFadeIn) {
					// フェードイン処理中.

					// ドア演出本処理.
					if (0f < this.gateWaitTimer) {
						// Hold phase after the gates have closed: once the 0.5 s set below runs
						// out, the close effect ends.
						this.gateWaitTimer -= Time.deltaTime;
						if (this.gateWaitTimer <= 0) {
							isFadeIn = false;
							effectID = -1;
						}
					}
					else {
						// The close runs in two stages, one step per frame: first both gates slide
						// inward along x, then both rotate. The position test needs both x values
						// non-zero, so rotation only starts after the slide has snapped to 0.
						Vector3 _GateObjectLeftPosition    = gateObjectLeft.transform.position;
						Vector3 _GateObjectRightPosition   = gateObjectRight.transform.position;
						Vector3 _GateObjectLeftRotation    = gateObjectLeft.transform.eulerAngles;
						Vector3 _GateObjectRightRotation   = gateObjectRight.transform.eulerAngles;

						// 位置の移動完了後に回転させる.
						if (_GateObjectLeftPosition.x != 0.0f && _GateObjectRightPosition.x != 0.0f)
						{
							// Each frame halves x and snaps it to exactly 0 once it is within 1 of
							// the centre. From 384 that gives 192, 96, 48, 24, 12, 6, 3, 1.5, then
							// 0.75 snapped to 0: nine frames.
							_GateObjectLeftPosition.x  = _GateObjectLeftPosition.x *0.5f;
							_GateObjectLeftPosition.x  = (_GateObjectLeftPosition.x > -1) ? 0.0f : _GateObjectLeftPosition.x;
							_GateObjectRightPosition.x = _GateObjectRightPosition.x *0.5f;
							_GateObjectRightPosition.x = (_GateObjectRightPosition.x < 1) ? 0.0f : _GateObjectRightPosition.x;
						} 
						else if (_GateObjectLeftRotation.z != 270.0f && _GateObjectRightRotation.z != 270.0f)
						{
							// Rotation steps 9 degrees per frame from 0 toward 270. The first
							// write is -9, which the eulerAngles getter returns normalised to
							// 0–360 as 351. The steps then run 342, 333 and on to exactly 270. The
							// clamp pulls any value that falls below 270 while still positive up
							// to exactly 270.
							_GateObjectLeftRotation.z = _GateObjectLeftRotation.z - 9.0f;
							_GateObjectLeftRotation.z = (_GateObjectLeftRotation.z > 0.0f && _GateObjectLeftRotation.z < 270.0f) ? 270.0f : _GateObjectLeftRotation.z;
							// The right gate always copies the left gate's angle, so the two stay
							// in step even though only the left value is computed.
							_GateObjectRightRotation.z = _GateObjectLeftRotation.z;
						}
						gateObjectLeft.transform.position  = _GateObjectLeftPosition;
						gateObjectRight.transform.position = _GateObjectRightPosition;

						gateObjectLeft.transform.eulerAngles = _GateObjectLeftRotation;
						gateObjectRight.transform.eulerAngles = _GateObjectRightRotation;

						// PositionとRotationの両方が完了したら待機へ.
						if ((_GateObjectLeftPosition.x == 0.0f && _GateObjectRightPosition.x == 0.0f)
						    && (_GateObjectLeftRotation.z == 270.0f && _GateObjectRightRotation.z == 270.0f))
						{
							// Runs once, when both position and rotation have reached their
							// targets: stops the background music, hides the header and footer,
							// and starts the 0.5 s hold.
							criManagerComponent.StopBGM();
							mainFrameComponent.SetHeaderDisp(false);
							mainFrameComponent.SetFooterDisp(false);
							gateWaitTimer = 0.5f;
						} 
					}
				}
				else if (isFadeOut) {
					// Opening moves the gates apart along y, not x. There is no hold phase: the
					// effect ends as soon as both y values reach ±624.
					Vector3 _GateObjectLeftPosition    = gateObjectLeft.transform.position;
					Vector3 _GateObjectRightPosition   = gateObjectRight.transform.position;

					if (_GateObjectLeftPosition.y != 624.0f && _GateObjectRightPosition.y != -624.0f)
					{
						// y is seeded at ±1 when it is exactly 0 so that doubling can grow it. The
						// left sequence is 2, 4, 8 … 512, then 1024 clamped to 624: ten frames.
						// The right side mirrors it with negative values.
						_GateObjectLeftPosition.y  = (_GateObjectLeftPosition.y == 0.0f) ? 1.0f : _GateObjectLeftPosition.y;
						_GateObjectLeftPosition.y  = _GateObjectLeftPosition.y * 2;
						_GateObjectLeftPosition.y  = (_GateObjectLeftPosition.y > 624.0f) ? 624 : _GateObjectLeftPosition.y;
						_GateObjectRightPosition.y = (_GateObjectRightPosition.y == 0.0f) ? -1.0f : (_GateObjectRightPosition.y);
						_GateObjectRightPosition.y = _GateObjectRightPosition.y * 2;
						_GateObjectRightPosition.y = (_GateObjectRightPosition.y < -624.0f) ? -624.0f : _GateObjectRightPosition.y;
					}
					// 左のPositionをずらし,右のPositionをずらし、終了.
					gateObjectLeft.transform.position  = _GateObjectLeftPosition;
					gateObjectRight.transform.position = _GateObjectRightPosition;

					// どちらも仕様に沿った数値になったら、終了.
					if ((_GateObjectLeftPosition.y == 624.0f && _GateObjectRightPosition.y == -624.0f) 
						)
					{
						// The gates are deactivated once fully open, so nothing is left on screen
						// after the effect.
						gateObjectLeft.SetActive(false);
						gateObjectRight.SetActive(false);
						isFadeOut = false;
						effectID  = -1;
					}
				}
			}
			else if (effectID == 3) {
				// 画面端のドア演出.

				if (isFadeIn) {
					// フェードイン処理中.

					if (0f < this.gateWaitTimer) {
						// Same 0.5 s hold as effect 2, entered once the top and bottom gates have
						// finished closing.
						this.gateWaitTimer -= Time.deltaTime;
						if (this.gateWaitTimer <= 0) {
							isFadeIn = false;
							effectID = -1;
						}
					}
					else {
						// Two-stage close, one step per frame: both gates slide toward y 0, then
						// both rotate from 270 up to 0 (360). As in effect 2, rotation only starts
						// after a position reaches 0.
						Vector3 _GateObjectLeftPosition    = gateObjectLeft.transform.position;
						Vector3 _GateObjectRightPosition   = gateObjectRight.transform.position;
						Vector3 _GateObjectLeftRotation    = gateObjectLeft.transform.eulerAngles;
						Vector3 _GateObjectRightRotation   = gateObjectRight.transform.eulerAngles;

						if (_GateObjectLeftPosition.y != 0.0f && _GateObjectRightPosition.y != 0.0f) 
						{
							// Positionを変更する
							_GateObjectLeftPosition.y  = _GateObjectLeftPosition.y *0.5f;
							// Halving from 624 gives 312, 156, 78, 39, 19.5, 9.75, 4.875, 2.4375,
							// 1.21875, then 0.609 snapped to 0: eleven frames. The snap to exactly
							// 0 is what lets the != 0 test end the slide.
							_GateObjectLeftPosition.y  = (_GateObjectLeftPosition.y < 1) ? 0.0f : _GateObjectLeftPosition.y;
							_GateObjectRightPosition.y = _GateObjectRightPosition.y *0.5f;
							_GateObjectRightPosition.y = (_GateObjectRightPosition.y > -1) ? 0.0f : _GateObjectRightPosition.y;

						}
						else if (_GateObjectLeftRotation.z != 0.0f && _GateObjectRightRotation.z != 0.0f)
						{
							// Rotationを変更する
							_GateObjectLeftRotation.z = _GateObjectLeftRotation.z + 9.0f;
							// Adds 9 degrees per frame: 279, 288 … 351, then 360 is mapped to 0.
							// Any result at or below 270 is also mapped to 0, so the end test for
							// exactly 0 can succeed.
							_GateObjectLeftRotation.z = (_GateObjectLeftRotation.z >= 360.0f || _GateObjectLeftRotation.z <= 270) ? 0.0f : (_GateObjectLeftRotation.z);
							_GateObjectRightRotation.z = _GateObjectLeftRotation.z;
						}
			
						gateObjectLeft.transform.position  = _GateObjectLeftPosition;
						gateObjectRight.transform.position = _GateObjectRightPosition;
						gateObjectLeft.transform.eulerAngles  = _GateObjectLeftRotation;
						gateObjectRight.transform.eulerAngles = _GateObjectRightRotation;

						// PositionとRotationの両方で判定
						if ((_GateObjectLeftPosition.y == 0.0f && _GateObjectRightPosition.y == 0.0f) 
						 && (_GateObjectLeftRotation.z == 0.0f && _GateObjectRightRotation.z == 0.0f))
						{
							// Unlike effect 2, this close hides the header and footer but leaves
							// the background music playing.
							mainFrameComponent.SetHeaderDisp(false);
							mainFrameComponent.SetFooterDisp(false);
							gateWaitTimer = 0.5f;
						}
					}
				}
				else if (isFadeOut) {
					// フェードアウト処理中.
					Vector3 _GateObjectLeftPosition    = gateObjectLeft.transform.position;
					Vector3 _GateObjectRightPosition   = gateObjectRight.transform.position;

					if (_GateObjectLeftPosition.x != -384.0f && _GateObjectRightPosition.x != 384.0f)
					{
						// x is seeded at ∓1 when it is exactly 0, then doubled outward: -2, -4 …
						// -256, -512 clamped to -384. That takes nine frames, after which both
						// gates are deactivated.
						_GateObjectLeftPosition.x  = (_GateObjectLeftPosition.x == 0.0f) ? -1.0f : (_GateObjectLeftPosition.x);
						_GateObjectLeftPosition.x  = _GateObjectLeftPosition.x * 2;
						_GateObjectLeftPosition.x  = (_GateObjectLeftPosition.x < -384.0f) ? -384.0f : _GateObjectLeftPosition.x;
						_GateObjectRightPosition.x = (_GateObjectRightPosition.x == 0.0f) ? 1.0f : (_GateObjectRightPosition.x);
						_GateObjectRightPosition.x = _GateObjectRightPosition.x * 2;
						_GateObjectRightPosition.x = (_GateObjectRightPosition.x > 384.0f) ? 384f : _GateObjectRightPosition.x;
					}

					gateObjectLeft.transform.position  = _GateObjectLeftPosition;
					gateObjectRight.transform.position = _GateObjectRightPosition;

					if ((_GateObjectLeftPosition.x == -384.0f && _GateObjectRightPosition.x == 384.0f) 
					)
					{
						gateObjectLeft.SetActive(false);
						gateObjectRight.SetActive(false);
						isFadeOut = false;
						effectID  = -1;
					}
				}
			}
			else if (effectID == 4) {
				// ローディング表示・非表示処理.

				float  deltaTime  = Time.deltaTime;
				// The circles turn one degree per frame in opposite directions, so their spin
				// speed depends on frame rate.
				Vector3 loadingCircleLEulerAngles = loadingCircleL.transform.eulerAngles;
				loadingCircleLEulerAngles.z --;
				loadingCircleL.transform.eulerAngles = loadingCircleLEulerAngles;
				Vector3 loadingCircleSEulerAngles = loadingCircleS.transform.eulerAngles;
				loadingCircleSEulerAngles.z ++;
				loadingCircleS.transform.eulerAngles = loadingCircleSEulerAngles;

				// (dotAnimationState + 1) & 3 wraps the state within 0–3. Starting from 0 with a
				// 0.3 s timer, the first dot appears after 0.3 s, all three by 0.9 s, and all
				// clear at 1.2 s.
				dotAnimationTimer -= deltaTime;
				if (dotAnimationTimer <= 0) {
					dotAnimationTimer = 0.3f;
					dotAnimationState = (dotAnimationState + 1) & 3;

					if (dotAnimationState == 0) {
						loadingDot01SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
						loadingDot02SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
						loadingDot03SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
					}
					else if (dotAnimationState == 1) {
						loadingDot01SpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
					}
					else if (dotAnimationState == 2) {
						loadingDot02SpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
					}
					else if (dotAnimationState == 3) {
						loadingDot03SpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
					}
				}

				// The opening hold only clears isFadeIn after 0.2 s. effectID stays 4, so the
				// spinner keeps running and IsFadeIn returns false while loading is still on
				// screen.
				if (isFadeIn) {
					// プリロード開始前処理.

					workTimer -= deltaTime;
					if (workTimer <= 0.0f) {
						isFadeIn = false;
					}
				}
				else if (isFadeOut) {
					// プリロード終了後処理.

					workTimer -= deltaTime;
					// After LoadingEnd's 0.2 s the dots are cleared and the whole loading group is
					// deactivated, which ends the effect.
					if (workTimer <= 0.0f) {
						loadingDot01SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
						loadingDot02SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
						loadingDot03SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
						loadingParentObject.SetActive(false);
						isFadeOut = false;
						effectID  = -1;
					}
				}
			}
			else if (effectID == 5) {
				// 通信中（黒背景+ロゴあり）表示・非表示処理.

				float  deltaTime  = Time.deltaTime;

				// サークルくるくる処理.
				Vector3 connectingCircleLEulerAngles = connectingCircleL.transform.eulerAngles;
				connectingCircleLEulerAngles.z --;
				connectingCircleL.transform.eulerAngles = connectingCircleLEulerAngles;
				Vector3 connectingCircleSEulerAngles = connectingCircleS.transform.eulerAngles;
				connectingCircleSEulerAngles.z ++;
				connectingCircleS.transform.eulerAngles = connectingCircleSEulerAngles;

				// Same dot cycle as effect 4, applied to the connecting dots. During fade-in or
				// fade-out the lines below may override these colours.
				dotAnimationTimer -= deltaTime;
				if (dotAnimationTimer <= 0) {
					// ドットアニメーション処理.
					dotAnimationTimer = 0.3f;
					dotAnimationState = (dotAnimationState + 1) & 3;

					if (dotAnimationState == 0) {
						// 全消し.
						connectingDot01SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
						connectingDot02SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
						connectingDot03SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
					}
					else if (dotAnimationState == 1) {
						connectingDot01SpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
					}
					else if (dotAnimationState == 2) {
						connectingDot02SpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
					}
					else if (dotAnimationState == 3) {
						connectingDot03SpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
					}
				}

				if (isFadeIn) {
					// ローディング開始前処理.
					Color  logoSpriteColor    = logoSpriteRenderer.color;
					Color  fadeBlackColor     = fadeBlackSpriteRenderer.color;

					// フェードブラック表示後プリロードスプライト表示.
					if (0.25f <= fadeBlackColor.a) {
						// Timing is the same as effect 0: the logo's alpha starts rising once
						// black reaches 0.25. The logo's full colour, not just its alpha, is then
						// copied to the circles and the label.
						logoSpriteColor.a    = Mathf.Min(1.0f, logoSpriteColor.a + (5.0f * deltaTime));
					}

					fadeBlackColor.a = Mathf.Min(1.0f, fadeBlackColor.a + (2.5f * deltaTime));

					logoSpriteRenderer.color      = logoSpriteColor;

					connectingCircleLSpriteRenderer.color = logoSpriteColor;
					connectingCircleSSpriteRenderer.color = logoSpriteColor;
					connectingSpriteRenderer.color        = logoSpriteColor;
					// 薄い間はドットを非表示に.
					if (logoSpriteColor.a < 0.5f) {
						// Below half opacity the dots take the logo's faint colour every frame,
						// overriding the dot cycle's full-alpha writes. From 0.5 upward the cycle
						// alone decides which dots show.
						connectingDot01SpriteRenderer.color   = logoSpriteColor;
						connectingDot02SpriteRenderer.color   = logoSpriteColor;
						connectingDot03SpriteRenderer.color   = logoSpriteColor;
					}

					fadeBlackSpriteRenderer.color = fadeBlackColor;

					// フェードイン終了.
					if ((1.0f <= logoSpriteColor.a) && (1.0f <= fadeBlackColor.a)) {
						// Only the opening direction ends here. effectID stays 5 so the spinner
						// continues until FullScreenConnectingEnd starts the fade-out.
						isFadeIn = false;
					}
				}
				else if (isFadeOut) {
					// ローディング終了後処理.
					Color  logoSpriteColor    = logoSpriteRenderer.color;
					Color  fadeBlackColor     = fadeBlackSpriteRenderer.color;

					// Mirrors effect 0's fade-out: logo and connecting sprites over 0.2 s, black
					// over 0.4 s.
					logoSpriteColor.a    = Mathf.Max(0.0f, logoSpriteColor.a - (5.0f  * deltaTime));
					fadeBlackColor.a     = Mathf.Max(0.0f, fadeBlackColor.a  - (2.5f * deltaTime));

					logoSpriteRenderer.color      = logoSpriteColor;

					connectingCircleLSpriteRenderer.color = logoSpriteColor;
					connectingCircleSSpriteRenderer.color = logoSpriteColor;
					connectingSpriteRenderer.color        = logoSpriteColor;
					// 薄い間はドットを非表示に.
					if (logoSpriteColor.a < 0.5f) {
						connectingDot01SpriteRenderer.color   = logoSpriteColor;
						connectingDot02SpriteRenderer.color   = logoSpriteColor;
						connectingDot03SpriteRenderer.color   = logoSpriteColor;
					}

					fadeBlackSpriteRenderer.color = fadeBlackColor;

					// フェードアウト終了.
					if ((logoSpriteColor.a <= 0.0f) && (fadeBlackColor.a <= 0.0f)) {
						// Once both alphas reach 0, the dots are cleared explicitly because the
						// cycle may have left some opaque, and the connecting group is
						// deactivated.
						connectingDot01SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
						connectingDot02SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
						connectingDot03SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);

						connectingParentObject.SetActive(false);
						isFadeOut = false;
						effectID  = -1;
					}
				}
			}
			else if (effectID == 6) {
				// 通信中（ロゴなし）表示・非表示処理.

				float  deltaTime  = Time.deltaTime;
				// Same spinner and dot cycle as effect 5, but with no black fade. ConnectingStart
				// makes the circles and label fully opaque from the start.
				Vector3 connectingCircleLEulerAngles = connectingCircleL.transform.eulerAngles;
				connectingCircleLEulerAngles.z --;
				connectingCircleL.transform.eulerAngles = connectingCircleLEulerAngles;
				Vector3 connectingCircleSEulerAngles = connectingCircleS.transform.eulerAngles;
				connectingCircleSEulerAngles.z ++;
				connectingCircleS.transform.eulerAngles = connectingCircleSEulerAngles;

				dotAnimationTimer -= deltaTime;
				if (dotAnimationTimer <= 0) {
					dotAnimationTimer = 0.3f;
					dotAnimationState = (dotAnimationState + 1) & 3;

					if (dotAnimationState == 0) {
						// 全消し.
						connectingDot01SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
						connectingDot02SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
						connectingDot03SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
					}
					else if (dotAnimationState == 1) {
						connectingDot01SpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
					}
					else if (dotAnimationState == 2) {
						connectingDot02SpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
					}
					else if (dotAnimationState == 3) {
						connectingDot03SpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
					}
				}

				// As in effect 4: after 0.2 s the opening phase reports done while effectID stays
				// 6 and the spinner keeps running.
				if (isFadeIn) {
					// ローディング開始前処理.
					workTimer -= deltaTime;
					if (workTimer <= 0.0f) {
						isFadeIn = false;
					}
				}
				else if (isFadeOut) {
					// ローディング終了後処理.
					workTimer -= deltaTime;
					if (workTimer <= 0.0f) {
						connectingDot01SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
						connectingDot02SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
						connectingDot03SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
						connectingParentObject.SetActive(false);
						isFadeOut = false;
						effectID  = -1;
					}
				}
			}

			// リソースダウンロード進捗バー描画処理.
			if (isDispResourceDownloadProgress) {
				// The bars show only while the download queue count is positive. Otherwise they
				// are hidden on every frame the flag is set.
				if (0 < this.resourceDownloadManagerComponent.GetDownloadCueNum()) {
					ResourceDownloadProgressAllImage.gameObject.SetActive(true);
					ResourceDownloadProgressNowImage.gameObject.SetActive(true);
					ResourceDownloadProgressNowImage.fillAmount = this.resourceDownloadManagerComponent.GetNowProgress();
					// The percentage text is truncated, not rounded: a fill of 0.456 shows "45%".
					ResourceDownloadProgressNowText.text        = ((int)(ResourceDownloadProgressNowImage.fillAmount * 100)) + "%";
					ResourceDownloadProgressAllImage.fillAmount = this.resourceDownloadManagerComponent.GetAllProgress();
					ResourceDownloadProgressAllText.text        = ((int)(ResourceDownloadProgressAllImage.fillAmount * 100)) + "%";
				}
				else {
					ResourceDownloadProgressAllImage.gameObject.SetActive(false);
					ResourceDownloadProgressNowImage.gameObject.SetActive(false);
				}
			}
		}
	}


	/// <summary>
	/// Adds nothing to the base behaviour.
	/// </summary>
	public override void SceneEnable()
	{
		base.SceneEnable();
	}


	public override void SceneDisable()
	{
		base.SceneDisable();
	}


	/// <summary>
	/// スプラッシュロゴフェードイン演出開始.
	/// </summary>
	public void FadeInTypeA()
	{
		// hideAll clears every other overlay first. The logo and black then start fully
		// transparent, and the effect takes about 0.4 s.
		this.hideAll();

		// ロゴ・フェードブラックの表示状態を初期化.
		Color  logoSpriteColor    = logoSpriteRenderer.color;
		Color  fadeBlackColor     = fadeBlackSpriteRenderer.color;

		logoSpriteColor.a    = 0.0f;
		fadeBlackColor.a     = 0.0f;

		logoSpriteRenderer.color      = logoSpriteColor;
		fadeBlackSpriteRenderer.color = fadeBlackColor;

		isFadeIn = true;
		effectID = 0;
	}


	/// <summary>
	/// スプラッシュロゴフェードアウト演出開始.
	/// </summary>
	public void FadeOutTypeA()
	{
		this.hideAll();

		// ロゴ・フェードブラックの表示状態を初期化.
		Color  logoSpriteColor    = logoSpriteRenderer.color;
		Color  fadeBlackColor     = fadeBlackSpriteRenderer.color;

		// hideAll has just zeroed both alphas, so they are set back to 1 to give the fade-out
		// something to fade from.
		logoSpriteColor.a    = 1.0f;
		fadeBlackColor.a     = 1.0f;

		logoSpriteRenderer.color      = logoSpriteColor;
		fadeBlackSpriteRenderer.color = fadeBlackColor;

		isFadeOut = true;
		effectID  = 0;
	}


	/// <summary>
	/// ゲームステージ(戦闘開始前)へのフェードイン演出開始.
	/// </summary>
	public void FadeInTypeB()
	{
		this.hideAll();

		// 白を画面全体に表示.
		Color  fadeWhiteColor     = fadeWhiteSpriteRenderer.color;

		// Starting the white at 0 gives a 0.2 s fade toward white.
		fadeWhiteColor.a     = 0.0f;

		fadeWhiteSpriteRenderer.color = fadeWhiteColor;

		isFadeIn = true;
		effectID = 1;
	}


	/// <summary>
	/// ゲームステージ(戦闘開始前)からのフェードアウト演出開始.
	/// </summary>
	public void FadeOutTypeB()
	{
		this.hideAll();

		// 白を画面全体に表示.
		Color  fadeWhiteColor     = fadeWhiteSpriteRenderer.color;

		// The white is forced to full opacity, since hideAll cleared it, and then fades away in
		// 0.1 s.
		fadeWhiteColor.a     = 1.0f;
		fadeWhiteSpriteRenderer.color = fadeWhiteColor;

		isFadeOut = true;
		effectID  = 1;
	}


	/// <summary>
	/// ドアCLOSE演出開始.
	/// </summary>
	public void GateCloseTypeA()
	{
		this.hideAll();

		// The gates start apart at ±384 along x with no rotation, and are reactivated because
		// hideAll deactivated them.
		gateObjectLeft.transform.position  = new Vector3(-384.0f, 0.0f, 0.0f);
		gateObjectRight.transform.position = new Vector3(384.0f, 0.0f, 0.0f);
		gateObjectLeft.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		gateObjectRight.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		gateObjectLeft.SetActive(true);
		gateObjectRight.SetActive(true);

		// gateWaitTimer at 0 makes Update start in the moving branch rather than the hold branch.
		isFadeIn = true;
		effectID = 2;
		this.gateWaitTimer = 0.0f;
	}


	/// <summary>
	/// ドアOPEN演出開始.
	/// </summary>
	public void GateOpenTypeA()
	{
		this.hideAll();

		// The gates start closed at the origin and rotated 270, which matches the end pose of
		// GateCloseTypeA.
		gateObjectLeft.transform.position  = new Vector3(0.0f, 0.0f, 0.0f);
		gateObjectRight.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
		gateObjectLeft.transform.eulerAngles = new Vector3(0.0f, 0.0f, 270.0f);
		gateObjectRight.transform.eulerAngles = new Vector3(0.0f, 0.0f, 270.0f);
		gateObjectLeft.SetActive(true);
		gateObjectRight.SetActive(true);

		isFadeOut = true;
		effectID  = 2;
	}


	/// <summary>
	/// 上下ドアCLOSE演出開始.
	/// </summary>
	public void GateCloseTypeB()
	{
		this.hideAll();

		// The gates start apart at ±624 along y, already rotated 270. Update slides them in and
		// then turns them to 0.
		gateObjectLeft.transform.position  = new Vector3(0.0f, 624.0f, 0.0f);
		gateObjectRight.transform.position = new Vector3(0.0f, -624.0f, 0.0f);
		gateObjectLeft.transform.eulerAngles = new Vector3(0.0f, 0.0f, 270.0f);
		gateObjectRight.transform.eulerAngles = new Vector3(0.0f, 0.0f, 270.0f);
		gateObjectLeft.SetActive(true);
		gateObjectRight.SetActive(true);

		isFadeIn = true;
		effectID = 3;
		this.gateWaitTimer = 0.0f;
	}


	/// <summary>
	/// 上下ドアOPEN演出開始.
	/// </summary>
	public void GateOpenTypeB()
	{
		this.hideAll();

		// The gates start closed at the origin with rotation 0, which matches the end pose of
		// GateCloseTypeB.
		gateObjectLeft.transform.position  = new Vector3(0.0f, 0.0f, 0.0f);
		gateObjectRight.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
		gateObjectLeft.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		gateObjectRight.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		gateObjectLeft.SetActive(true);
		gateObjectRight.SetActive(true);

		isFadeOut = true;
		effectID  = 3;
	}


	/// <summary>
	/// ローディング開始.
	/// </summary>
	public void LoadingStart()
	{
		this.hideAll();

		// Resets the dot cycle so every loading run starts with no dots, and sets the 0.2 s
		// opening hold.
		workTimer = 0.2f;
		dotAnimationTimer = 0.3f;
		dotAnimationState = 0;

		loadingParentObject.SetActive(true);

		// ローディングドット非表示に.
		loadingDot01SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);
		loadingDot02SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);
		loadingDot03SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);

		isFadeIn = true;
		effectID = 4;
	}


	/// <summary>
	/// ローディング終了.
	/// </summary>
	public void LoadingEnd()
	{
		// hideAll is not called, so the spinner keeps turning through the 0.2 s closing hold
		// before Update hides it.
		workTimer = 0.2f;
		isFadeOut = true;
		effectID  = 4;
	}


	/// <summary>
	/// フルスクリーン通信開始.
	/// </summary>
	public void FullScreenConnectingStart()
	{
		// Effect 5 fades the logo and black in from 0 over about 0.4 s. The circles and label also
		// start transparent because they follow the logo's colour.
		this.hideAll();

		// ロゴ・フェードブラックの表示状態を初期化.
		Color  logoSpriteColor    = logoSpriteRenderer.color;
		Color  fadeBlackColor     = fadeBlackSpriteRenderer.color;

		logoSpriteColor.a    = 0.0f;
		fadeBlackColor.a     = 0.0f;

		logoSpriteRenderer.color      = logoSpriteColor;
		fadeBlackSpriteRenderer.color = fadeBlackColor;

		workTimer = 0.2f;
		dotAnimationTimer = 0.3f;
		dotAnimationState = 0;

		connectingParentObject.SetActive(true);

		// 表示状態を初期化状態に.
		connectingDot01SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);
		connectingDot02SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);
		connectingDot03SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);
		connectingCircleLSpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
		connectingCircleSSpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
		connectingSpriteRenderer.color        = new Color(1f, 1f, 1f, 0f);

		isFadeIn = true;
		effectID = 5;
	}


	/// <summary>
	/// フルスクリーン通信終了.
	/// </summary>
	public void FullScreenConnectingEnd()
	{
		// ロゴ・フェードブラックの表示状態を初期化.
		Color  logoSpriteColor    = logoSpriteRenderer.color;
		Color  fadeBlackColor     = fadeBlackSpriteRenderer.color;

		// hideAll is not called here. Both alphas are forced to 1 so the fade-out always starts
		// from fully shown, even if the fade-in had not finished.
		logoSpriteColor.a    = 1.0f;
		fadeBlackColor.a     = 1.0f;

		logoSpriteRenderer.color      = logoSpriteColor;
		fadeBlackSpriteRenderer.color = fadeBlackColor;

		workTimer = 0.2f;
		isFadeOut = true;
		effectID  = 5;
	}


	/// <summary>
	/// 通信開始.
	/// </summary>
	public void ConnectingStart()
	{
		// Same setup as FullScreenConnectingStart, except effect 6 uses no black fade and the
		// circles and label start fully opaque.
		this.hideAll();

		// ロゴ・フェードブラックの表示状態を初期化.
		Color  logoSpriteColor    = logoSpriteRenderer.color;
		Color  fadeBlackColor     = fadeBlackSpriteRenderer.color;

		logoSpriteColor.a    = 0.0f;
		fadeBlackColor.a     = 0.0f;

		logoSpriteRenderer.color      = logoSpriteColor;
		fadeBlackSpriteRenderer.color = fadeBlackColor;

		workTimer = 0.2f;
		dotAnimationTimer = 0.3f;
		dotAnimationState = 0;

		connectingParentObject.SetActive(true);

		// 表示状態を初期化状態に.
		connectingDot01SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);
		connectingDot02SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);
		connectingDot03SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);
		connectingCircleLSpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
		connectingCircleSSpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
		connectingSpriteRenderer.color        = new Color(1f, 1f, 1f, 1f);

		isFadeIn = true;
		effectID = 6;
	}


	/// <summary>
	/// 通信終了.
	/// </summary>
	public void ConnectingEnd()
	{
		// Starts the 0.2 s closing hold, after which Update clears the dots and hides the
		// connecting group.
		workTimer = 0.2f;
		isFadeOut = true;
		effectID  = 6;
	}


	/// <summary>
	/// 通信（途中でページが切り替わった時用。ドット以外全消し＆フェード演出なし）終了.
	/// </summary>
	public void ConnectingEndNow()
	{
		// Unlike ConnectingEnd, this skips the 0.2 s hold and hides the connecting group in the
		// same call.
		connectingDot01SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
		connectingDot02SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);
		connectingDot03SpriteRenderer.color = new Color(1f, 1f, 1f, 0f);

		connectingParentObject.SetActive(false);
		isFadeOut = false;
		effectID  = -1;
	}


	/// <summary>
	/// リソースダウンロード進捗バー処理.
	/// </summary>
	public void ChangeDispStateResourceDownloadProgress(bool flag)
	{
		// Turning the display off hides the bars at once. Turning it on only sets the flag, so the
		// bars appear on the next active Update, and only if the download queue is non-empty.
		if (flag == false) {
			ResourceDownloadProgressAllImage.gameObject.SetActive(false);
			ResourceDownloadProgressNowImage.gameObject.SetActive(false);
		}
		isDispResourceDownloadProgress = flag;
	}


	/// <summary>
	/// Fills the battle info panel. The Enemy side comes from the player_summary_info and
	/// battle_player fields, the Player side from the local player fields. It also sets avatars,
	/// may play an NPC voice, sets the multiplayer badges, and may start LobiRec capture.
	/// </summary>
	public void DispBattleInfo()
	{
		GameObject  _GameObject;

		// -1 対戦相手情報.
		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo").gameObject;
		// The parent is activated along with both children, because hideAll and HideBattleInfo
		// deactivate all three.
		_GameObject.SetActive(true);

		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Enemy").gameObject;
		_GameObject.SetActive(true);

		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Player").gameObject;
		_GameObject.SetActive(true);

		// 称号.
		string  _Title;
		// The title id is first turned into an index in TitleMasterDataList by GameUtil, and the
		// name is read from that entry.
		_Title = gameManagerComponent.TitleMasterDataList[GameUtil.GetPlayerTitleMasterIndex(gameManagerComponent, gameManagerComponent.player_summary_info_title_id)].TitleName;
		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Enemy/Window/Title").gameObject;
		_GameObject.GetComponent<Text>().text = _Title;

		// レベル.
		string  _Level;
		// Builds text such as "Lv.30", with " +" appended when the plus flag is non-zero, giving
		// "Lv.30 +".
		_Level = "Lv." + gameManagerComponent.player_summary_info_level;
		// 「+」付き.
		if (gameManagerComponent.player_summary_info_is_level_plus != 0) {
			_Level += " +";
		}
		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Enemy/Window/Level").gameObject;
		_GameObject.GetComponent<Text>().text = _Level;

		// 名前.
		string  _Name;
		_Name = gameManagerComponent.player_summary_info_name;
		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Enemy/Window/Name").gameObject;
		_GameObject.GetComponent<Text>().text = _Name;

		// 説明（パワープレートのスキル名とスキルレベル一覧）.
		string  _PlayerSkill = null;
		if (gameManagerComponent.battle_player_skill_info_player_skill_id != null) {
			// Every positive skill id adds a line of the form "SkillName Lv.N", and lines after
			// the first are joined with newlines. Ids of 0 or below are skipped. A null array, or
			// one with no positive ids, leaves the comment empty.
			for (int index = 0; index < gameManagerComponent.battle_player_skill_info_player_skill_id.Length; index++) {
				if (0 < gameManagerComponent.battle_player_skill_info_player_skill_id[index]) {
					string  _PlayerSkillTemp;
					_PlayerSkillTemp  = gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent,gameManagerComponent.battle_player_skill_info_player_skill_id[index])].PlayerSkillName;
					_PlayerSkillTemp += " Lv." + gameManagerComponent.battle_player_skill_info_level[index];
					if (_PlayerSkill == null) {
						_PlayerSkill = _PlayerSkillTemp;
					}
					else {
						_PlayerSkill += "\n" + _PlayerSkillTemp;
					}
				}
			}
		}
		if (_PlayerSkill != null) {
			_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Enemy/Window/Comment").gameObject;
			_GameObject.GetComponent<Text>().text = _PlayerSkill;
		}
		else {
			_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Enemy/Window/Comment").gameObject;
			_GameObject.GetComponent<Text>().text = string.Empty;
		}

		// アバターイメージ.
		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Enemy/Avatar").gameObject;
		// A non-NPC opponent's avatar is fetched from the avatar base URL plus the image path. An
		// NPC's sprite comes from an asset bundle, named after the NPC plus "_s_001".
		if (gameManagerComponent.player_summary_info_is_npc == 0) {
			string  _AvatarImageURL;
			_AvatarImageURL  = this.httpConnectionManagerComponent.GetAvatarImageURL() + gameManagerComponent.player_summary_info_avatar_image_path_info_avatar_image_path_list_1;
			
			// The only difference between the two calls is the final flag: true when
			// network_player_id is non-zero.
			if (gameManagerComponent.network_player_id == 0) {
				// 一人プレイ.
				_GameObject.GetComponent<Image>().sprite = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(_AvatarImageURL, "battle_player_list_1", false);
			}
			else {
				// マルチプレイ.
				_GameObject.GetComponent<Image>().sprite = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(_AvatarImageURL, "battle_player_list_1", true);
			}
		}
		else {
			string  _SpriteName;
			_SpriteName = gameManagerComponent.NPCVoiceMasterDataList[GameUtil.GetNpcVoiceMasterIndex(gameManagerComponent,(int)gameManagerComponent.player_summary_info_native_user_id)].NPCName + "_s_001";
			_GameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle(_SpriteName);
		}

		// -2 プレイヤー情報.
		// 称号.
		_Title = gameManagerComponent.TitleMasterDataList[GameUtil.GetPlayerTitleMasterIndex(gameManagerComponent, GameUtil.GetPlayerTitleId(gameManagerComponent,gameManagerComponent.title_uniq_id))].TitleName;
		// The player's title id comes indirectly: title_uniq_id is first mapped through
		// GameUtil.GetPlayerTitleId, whereas the opponent's title id is used directly.
		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Player/Window/Title").gameObject;
		_GameObject.GetComponent<Text>().text = _Title;

		// レベル.
		_Level = "Lv." + gameManagerComponent.player_level;
		// 「+」付き.
		if (gameManagerComponent.is_level_plus != 0) {
			_Level += " +";
		}
		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Player/Window/Level").gameObject;
		_GameObject.GetComponent<Text>().text = _Level;

		// 名前.
		_Name = gameManagerComponent.player_name;
		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Player/Window/Name").gameObject;
		_GameObject.GetComponent<Text>().text = _Name;

		// 説明（パワープレートのスキル名とスキルレベル一覧）.
		_PlayerSkill = null;
		// Same line format as the opponent's skill list, but each unique id is mapped through
		// GameUtil to a skill id and a level.
		if (gameManagerComponent.player_skill_uniq_ids != null) {
			for (int index = 0; index < gameManagerComponent.player_skill_uniq_ids.Length; index++) {
				if (0 < gameManagerComponent.player_skill_uniq_ids[index]) {
					string  _PlayerSkillTemp;
					_PlayerSkillTemp  = gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent,GameUtil.GetPlayerSkillId(gameManagerComponent,gameManagerComponent.player_skill_uniq_ids[index]))].PlayerSkillName;
					_PlayerSkillTemp += " Lv." + GameUtil.GetPlayerSkillLevel(gameManagerComponent,gameManagerComponent.player_skill_uniq_ids[index]);
					if (_PlayerSkill == null) {
						_PlayerSkill = _PlayerSkillTemp;
					}
					else {
						_PlayerSkill += "\n" + _PlayerSkillTemp;
					}
				}
			}
		}
		if (_PlayerSkill != null) {
			_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Player/Window/Comment").gameObject;
			_GameObject.GetComponent<Text>().text = _PlayerSkill;
		}
		else {
			_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Player/Window/Comment").gameObject;
			_GameObject.GetComponent<Text>().text = string.Empty;
		}


		// アバターイメージ.
		string  _PlayerAvatarImageURL;
		// The player's avatar always goes through the cache-or-download path with the flag false,
		// whatever the play mode.
		_PlayerAvatarImageURL  = this.httpConnectionManagerComponent.GetAvatarImageURL() + gameManagerComponent.avatar_image_path_list_1;
		
		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Player/Avatar").gameObject;
		_GameObject.GetComponent<Image>().sprite = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(_PlayerAvatarImageURL, "player_list_1", false);

		// -3.ｖｏｉｃｅ.
		if (gameManagerComponent.player_summary_info_is_npc != 0) {
			// Only an NPC opponent triggers a voice: the first VoiceName entry of the matching NPC
			// voice master row is played.
			int  _NPCVoiceMasterDataListIndex;
			_NPCVoiceMasterDataListIndex = GameUtil.GetNpcVoiceMasterIndex(gameManagerComponent,(int)gameManagerComponent.player_summary_info_native_user_id);
			criManagerComponent.PlayVOICE(gameManagerComponent.NPCVoiceMasterDataList[_NPCVoiceMasterDataListIndex].VoiceName[0]);
		}

		// -4.バトル情報.
		if (gameManagerComponent.isNetworkBattle) {
			// マルチプレイ.
			_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Enemy/Archenemy").gameObject;
			// The Archenemy marker shows only when the upper-class flag is exactly 1.
			if (gameManagerComponent.battle_player_pvp_info_upper_class_flag == 1) {
				// 表示.
				_GameObject.SetActive(true);
			}
			else {
				// 非表示.
				_GameObject.SetActive(false);
			}

			_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Player/Window/ArenaWinningCountBG").gameObject;
			// The win-count badge shows from 2 wins upward. From 100 wins upward the text is
			// capped at "99+", so 57 shows "57" and 150 shows "99+".
			if (2 <= gameManagerComponent.pvp_info_c_win) {
				_GameObject.SetActive(true);
				GameObject _GameObjectTemp;
				_GameObjectTemp = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Player/Window/ArenaWinningCountBG/Num").gameObject;
				if (100 <= gameManagerComponent.pvp_info_c_win) {
					_GameObjectTemp.GetComponent<Text>().text = "99+";
				}
				else {
					_GameObjectTemp.GetComponent<Text>().text = "" + gameManagerComponent.pvp_info_c_win;
				}
			}
			else {
				_GameObject.SetActive(false);
			}
		}
		else {
			// 一人プレイ.
			_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Enemy/Archenemy").gameObject;
			// In solo play both multiplayer-only badges are hidden, whatever values those fields
			// hold.
			_GameObject.SetActive(false);

			_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Player/Window/ArenaWinningCountBG").gameObject;
			_GameObject.SetActive(false);
		}

		//-5.可以录像.
		if(gameManagerComponent.OptionLobiRec == (int)WhereEnum.On){
			// When the recording option is On, capture is set up with the microphone disabled and
			// game sound at full volume, and then started.
			Kayac.Lobi.SDK.LobiRecBridge.SetMicEnable (false);
			Kayac.Lobi.SDK.LobiRecBridge.SetMicVolume (0f);
			Kayac.Lobi.SDK.LobiRecBridge.SetGameSoundVolume (1f);
			Kayac.Lobi.SDK.LobiRecBridge.SetCapturePerFrame (3);
			Kayac.Lobi.SDK.LobiRecBridge.StartCapturing (); 
		}
	}


	/// <summary>
	/// Hides the Enemy and Player groups, then their parent, in the same order hideAll uses.
	/// </summary>
	public void HideBattleInfo()
	{
		GameObject  _GameObject;

		// -1 対戦相手情報.
		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Enemy").gameObject;
		_GameObject.SetActive(false);

		// -2 プレイヤー情報.
		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Player").gameObject;
		_GameObject.SetActive(false);

		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo").gameObject;
		_GameObject.SetActive(false);
	}


	/// <summary>
	/// 全ての演出を非表示に.
	/// </summary>
	private void hideAll()
	{
		// Resets every overlay to hidden so the starter methods begin from a known state. It
		// clears isFadeIn and gateWaitTimer but leaves effectID and isFadeOut to the caller, and
		// every starter sets effectID after calling it.
		isFadeIn  = false;

		// フェードWHITE非表示状態に.
		Color  fadeWhiteColor     = fadeWhiteSpriteRenderer.color;

		fadeWhiteColor.a   = 0.0f;

		fadeWhiteSpriteRenderer.color = fadeWhiteColor;


		// ドア非表示に.
		gateObjectLeft.SetActive(false);
		gateObjectRight.SetActive(false);
		// Resetting the hold timer means a new gate close always starts in the moving branch.
		this.gateWaitTimer = 0.0f;


		// ローディング非表示に.
		loadingParentObject.SetActive(false);

		// ローディングドット非表示に.
		loadingDot01SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);
		loadingDot02SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);
		loadingDot03SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);

		// ロゴ・フェードブラックは非表示に.
		Color  logoSpriteColor    = logoSpriteRenderer.color;
		Color  fadeBlackColor     = fadeBlackSpriteRenderer.color;

		// Effects 0 and 5 share the logo and black renderers, so zeroing them here clears
		// whichever of those was last shown.
		logoSpriteColor.a   = 0.0f;
		fadeBlackColor.a    = 0.0f;

		logoSpriteRenderer.color      = logoSpriteColor;
		fadeBlackSpriteRenderer.color = fadeBlackColor;


		// 通信中非表示に.
		connectingParentObject.SetActive(false);

		// 通信中ドット非表示に.
		connectingDot01SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);
		connectingDot02SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);
		connectingDot03SpriteRenderer.color   = new Color(1f, 1f, 1f, 0f);


		// リソースダウンロード進捗バー非表示に.
		ResourceDownloadProgressAllImage.gameObject.SetActive(false);
		// The bars are hidden here, but isDispResourceDownloadProgress is left unchanged, so
		// Update shows them again on the next active frame while downloads are queued.
		ResourceDownloadProgressNowImage.gameObject.SetActive(false);

		// Same hiding sequence as HideBattleInfo, so any starter also removes the battle panel.
		GameObject  _GameObject;
		// -1 対戦相手情報.
		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Enemy").gameObject;
		_GameObject.SetActive(false);
		
		// -2 プレイヤー情報.
		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo/Player").gameObject;
		_GameObject.SetActive(false);
		
		_GameObject = this.gameObject.transform.Find ("uGUI/Canvas/BattleInfo").gameObject;
		_GameObject.SetActive(false);
	}


	/// <summary>
	/// For effects 4 to 6 this turns false after the opening hold or fade even though the effect is
	/// still on screen, so false does not mean the overlay is idle.
	/// </summary>
	public bool IsFadeIn()
	{
		return isFadeIn;
	}
	

	/// <summary>
	/// True from an End or FadeOut starter until Update finishes that effect. ConnectingEndNow also
	/// clears it at once.
	/// </summary>
	public bool IsFadeOut()
	{
		return isFadeOut;
	}
}
