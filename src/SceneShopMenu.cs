/*
 * Runs the shop menu screen: it loads the background, gives the sub-canvas the main camera, plays
 * the menu music and turns menu buttons into scene changes. Start switches the header and footer
 * buttons off. Update switches them back on only after initialize has run and the scene is active.
 * Every button handler checks that flag, so taps made before then are ignored. Handlers also do
 * nothing while sceneControllerComponent is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneShopMenu : SceneObject {
    public override void Start() {
        base.Start();

        mainFrameComponent.SetHeaderFooterButtonEnable(false);

        // UGUIのCameraイベント対策(二度手間だが…)
        Transform sub_canvas = gameObject.transform.Find("uGUI/SubCanvas");

        // Each lookup is checked, so a missing SubCanvas object or Canvas component just skips
        // giving it the main camera.
        if (sub_canvas != null) {
            GameObject game_object = sub_canvas.gameObject;
            if (game_object != null) {
                Canvas canvas = game_object.GetComponent<Canvas>();
                if (canvas != null) {
                    canvas.worldCamera = Camera.main;
                }
            }
        }

        mainFrameComponent.SetHeaderDisp(true);
        mainFrameComponent.SetFooterDisp(true);
        criManagerComponent.PlayBGM("main_page");
    }

    protected override void initialize() {
        // The background sprite is set from an asset bundle before the base initialization runs.
        Image bg_image = gameObject.transform.Find("uGUI/Canvas/BGImage").GetComponent<Image>();
        bg_image.sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_015");

        base.initialize();
    }

    // Update is called once per frame
    public void Update() {
        // initialize runs once, on the first Update; isStartInitialize blocks a second call.
        if (!isInitialized) {
            if (!isStartInitialize) {
                isStartInitialize = true;

                initialize();
                isInitialized = true;
            }
        } else {
            if (isActive) {
                // Turns the header and footer buttons back on once the scene is ready, undoing the
                // switch-off in Start.
                if (!mainFrameComponent.IsHeaderFooterButtonEnable()) {
                    mainFrameComponent.SetHeaderFooterButtonEnable(true);
                }
            }
        }
    }

    // Button Action
    public void ButtonActionAvatarCustomize() {
        if (sceneControllerComponent != null) {
            if (mainFrameComponent.IsHeaderFooterButtonEnable()) {
                // Menu SE
                criManagerComponent.PlaySE("menu_kettei");
            }
        }
    }

    public void ButtonActionAvatarShop() {
        if (sceneControllerComponent != null) {
            if (mainFrameComponent.IsHeaderFooterButtonEnable()) {
                // Menu SE
                criManagerComponent.PlaySE("menu_kettei");
            }
        }
    }

    public void ButtonActionSoulCard() {
        if (sceneControllerComponent != null) {
            if (mainFrameComponent.IsHeaderFooterButtonEnable()) {
                // Menu SE
                criManagerComponent.PlaySE("menu_kettei");

                sceneControllerComponent.SetNextSceneName("SceneSoulCard");
            }
        }
    }

    public void ButtonActionTrade() {
        if (sceneControllerComponent != null) {
            if (mainFrameComponent.IsHeaderFooterButtonEnable()) {
                // Menu SE
                criManagerComponent.PlaySE("menu_kettei");

                sceneControllerComponent.SetNextSceneName("SceneExchange");
            }
        }
    }

    public void ButtonActionPCShop() {
        if (sceneControllerComponent != null) {
            if (mainFrameComponent.IsHeaderFooterButtonEnable()) {
                // Menu SE
                criManagerComponent.PlaySE("menu_kettei");

                sceneControllerComponent.SetNextSceneName("ScenePCShop");
            }
        }
    }

    /// <summary>
    /// Back uses a different confirm sound from the forward buttons and returns to SceneMyPage.
    /// </summary>
    public override void ButtonActionBack() {
        if (sceneControllerComponent != null) {
            if (mainFrameComponent.IsHeaderFooterButtonEnable()) {
                // Menu SE
                criManagerComponent.PlaySE("menu_kettei2");

                sceneControllerComponent.SetNextSceneName("SceneMyPage");
            }
        }
    }

    // シーン有効
    public override void SceneEnable() {
        base.SceneEnable();
    }

    // シーン無効
    public override void SceneDisable() {
        base.SceneDisable();
    }
}
