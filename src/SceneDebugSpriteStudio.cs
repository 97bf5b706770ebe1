/*
 * Shows SpriteStudio animation prefabs one at a time for viewing. Start blackens the camera
 * background, hides header and footer, and spawns entry 0. Back and Next destroy the current
 * instance and spawn the previous or next prefab, wrapping around the array. End destroys the
 * instance, restores a white background and returns to the my page scene.
 * SpriteStudioAnimationObjects must be non-empty, since Start indexes entry 0 and the wrap-around
 * math divides by its length.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Xml.Serialization;

public class SceneDebugSpriteStudio : SceneObject
{
    public GameObject[] SpriteStudioAnimationObjects;
    private GameObject currentSpriteStudioAnimationObject;
    /// <summary>
    /// Index of the prefab that is currently shown, used to compute the previous and next entries.
    /// </summary>
    private int currentIndex;

    public Text CurrentEffectName;

    // Use this for initialization
    public override void Start () {
        base.Start();

        UnityEngine.Camera.main.backgroundColor = new Color(0, 0, 0, 1);

        mainFrameComponent.SetHeaderDisp(false);
        mainFrameComponent.SetFooterDisp(false);

        // 最初のオブジェクトを生成
        instantiateAnimationObject(0);
    }

    protected override void initialize()
    {
        base.initialize();
    }
	
	// Update is called once per frame
	public void Update () {

		if (isInitialized == false) {
			if (isStartInitialize == false) {

				isStartInitialize = true;
				initialize ();
				isInitialized = true;
			}
			return;
		}

		if (isActive == true) {
        }
	}

    public override void ButtonActionBack()
    {
        // 生成したオブジェクトを削除
        destroyAnimationObject();
        // Adding Length keeps the value non-negative. With 4 prefabs and index 0, (0 + 4 - 1) % 4
        // = 3, the last entry.
        instantiateAnimationObject((currentIndex + SpriteStudioAnimationObjects.Length - 1) % SpriteStudioAnimationObjects.Length);
    }

    public void ButtonActionNext()
    {
        // 生成したオブジェクトを削除
        destroyAnimationObject();
        instantiateAnimationObject((currentIndex + 1) % SpriteStudioAnimationObjects.Length);
    }

    public void ButtonActionEnd()
    {
        // 生成したオブジェクトを削除
        destroyAnimationObject();
        // 背景を戻す
        UnityEngine.Camera.main.backgroundColor = new Color(1, 1, 1, 1);

        if (sceneControllerComponent != null)
        {
            criManagerComponent.PlaySE("menu_kettei");
            sceneControllerComponent.SetNextSceneName("SceneMyPage");
        }
    }

    private void destroyAnimationObject()
    {
        if (currentSpriteStudioAnimationObject != null)
        {
            Destroy(currentSpriteStudioAnimationObject);
            currentSpriteStudioAnimationObject = null;
        }
    }

    private void instantiateAnimationObject(int index)
    {
        currentIndex = index;
        // Only one instance exists at a time, because every caller destroys the previous one
        // first.
        currentSpriteStudioAnimationObject = GameObject.Instantiate(SpriteStudioAnimationObjects[index]);
        currentSpriteStudioAnimationObject.transform.localPosition = new Vector3(0, 0, -500);

        // Script_SpriteStudio_ControlPrefab へのアクセス.
        // これがないと SpriteStudio の再生/停止/スピード変更ができない
        Script_SpriteStudio_ControlPrefab spriteStudioControl = currentSpriteStudioAnimationObject.GetComponent<Script_SpriteStudio_ControlPrefab>();
        if (spriteStudioControl != null)
        {
            // Draw デフォルトのままだと一瞬画面まっくらになるので、初期化
            spriteStudioControl.InstanceManagerDraw = mainFrameComponent.gameObject.GetComponentInChildren<Script_SpriteStudio_ManagerDraw>();

            // エフェクト名の表示
            CurrentEffectName.text = currentSpriteStudioAnimationObject.name.Replace("(Clone)", string.Empty);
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
