/*
 * Plays a splash sequence as a small state machine: each frame, Update runs the branch for the
 * current sceneState and counts down the shared sceneTimer. After a one-second delay it plays a
 * sound, moves TransformKirameki from its start to its end position, holds, fades the first logo
 * out, fades the second logo in, holds, then fades that logo out. At the end it asks the scene
 * controller for "SceneTitle" and moves to state 7, which no branch handles, so later frames do
 * nothing.
 */
using UnityEngine;

public class SceneLogo : SceneObject
{
	public SpriteRenderer SpriteRendererDramevioLogo;

	public SpriteRenderer SpriteRendererCriWareLogo;

	public Transform TransformKirameki;

	// kirakirani kidou position
	public Vector3 KiramekiStartPosition;

	// kirakirani saisyuu position
	public Vector3 KiramekiEndPosition;

	/// <summary>
	/// Starts at one second, the delay spent in state 0; every later state reloads it with 0.5
	/// seconds, the length each step's formulas divide by.
	/// </summary>
	private float sceneTimer = 1f;

	public override void Start()
	{
		base.Start();
	}

	protected override void initialize()
	{
		base.initialize();
		isActive = true;
	}

	public void Update()
	{
		// The first frame only runs initialize, which sets isActive; because of the else-if, the
		// animation starts on the next frame.
		if (!isInitialized)
		{
			if (!isStartInitialize)
			{
				isStartInitialize = true;
				initialize();
				isInitialized = true;
			}
		}
		else if (isActive)
		{
			if (sceneState == 0)
			{
				if(0.0f < sceneTimer){
					sceneTimer -= Time.deltaTime;

					if(sceneTimer <= 0.0f){
						this.criManagerComponent.PlaySE( "dramevio_sig" );
						sceneState = 1;
						sceneTimer = 0.50f;
					}
				}
			}
			else if (sceneState == 1)
			{
				if(0.0f < sceneTimer){
					sceneTimer -= Time.deltaTime;

					// Progress rises from 0 to 1 as the timer falls; with 0.25 seconds left, 1 -
					// 0.25/0.5 = 0.5, so the sparkle is halfway.
					TransformKirameki.position = Vector3.Lerp(KiramekiStartPosition,KiramekiEndPosition,1.0f-sceneTimer/0.5f);

					if(sceneTimer <= 0.0f){
						// Snaps to the exact end point, because the last deltaTime can push the
						// timer below zero and overshoot the lerp.
						TransformKirameki.position = KiramekiEndPosition;
						sceneState = 2;
						sceneTimer = 0.50f;
					}
				}
			}
			else if (sceneState == 2)
			{
				if(0.0f < sceneTimer){
					sceneTimer -= Time.deltaTime;

					if(sceneTimer <= 0.0f){
						sceneState = 3;
						sceneTimer = 0.50f;
					}
				}
			}
			else if (sceneState == 3)
			{
				if(0.0f < sceneTimer){
					sceneTimer -= Time.deltaTime;

					Color color = SpriteRendererDramevioLogo.color;
					// Alpha falls with the timer, so with 0.1 seconds left it is 0.2.
					color.a = 1.0f * sceneTimer/0.5f;

					if(sceneTimer <= 0.0f){
						color.a = 0.0f;
						sceneState = 4;
						sceneTimer = 0.50f;
					}
					SpriteRendererDramevioLogo.color = color;

				}
			}
			else if (sceneState == 4)
			{
				if(0.0f < sceneTimer){
					sceneTimer -= Time.deltaTime;

					Color color = SpriteRendererCriWareLogo.color;
					// Fade-in mirrors state 3: with 0.4 seconds left, (0.5 - 0.4) / 0.5 gives an
					// alpha of 0.2.
					color.a = 1.0f * (0.5f-sceneTimer) /0.5f;

					if(sceneTimer <= 0.0f){
						color.a = 1.0f;
						sceneState = 5;
						sceneTimer = 0.50f;
					}
					SpriteRendererCriWareLogo.color = color;

				}
			}
			else if (sceneState == 5)
			{
				if(0.0f < sceneTimer){
					sceneTimer -= Time.deltaTime;

					if(sceneTimer <= 0.0f){
						sceneState = 6;
						sceneTimer = 0.50f;
					}

				}
			}
			else if (sceneState == 6)
			{
				if(0.0f < sceneTimer){
					sceneTimer -= Time.deltaTime;

					Color color = SpriteRendererCriWareLogo.color;
					color.a = 1.0f * sceneTimer/0.5f;

					if(sceneTimer <= 0.0f){
						color.a = 0.0f;
						// With no scene controller, the state stays at 6 and the timer is no
						// longer positive, so later frames change nothing.
						if(sceneControllerComponent!=null){
							sceneControllerComponent.SetNextSceneName( "SceneTitle" );
							sceneState = 7;
						}
					}
					SpriteRendererCriWareLogo.color = color;
				}
			}
		}
	}

	public override void SceneEnable()
	{
		base.SceneEnable();
	}

	public override void SceneDisable()
	{
		base.SceneDisable();
	}
}
