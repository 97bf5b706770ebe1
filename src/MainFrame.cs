/*
 * Sizes the orthographic camera to the screen and drives the persistent header, footer, slide-out
 * menu, in-app web view, option and duel-option windows, three shop windows and a ring of
 * general-purpose message windows. Button handlers either hand a scene name to SceneController or
 * open one of these windows. Most server work follows one pattern: StartConnectingScene shows the
 * connecting overlay, a HttpConnectionManager request is sent, and its callback reads the results
 * from GameManager and calls EndConnectingScene. Start must run first, because it fills the
 * component fields that nearly every other member uses. Real-money coin purchases go through the
 * Unity IAP IStoreListener callbacks, which queue purchased products in productList until the
 * server deposit for each one is confirmed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;


/// <summary>
/// Implements IStoreListener so that PurchaseStoreInitialize can pass this instance to
/// UnityPurchasing.Initialize, and the store then reports back through OnInitialized,
/// OnInitializeFailed, ProcessPurchase and OnPurchaseFailed on this same object.
/// </summary>
public class MainFrame :  MonoBehaviour, IStoreListener
{
    private GameManager 				gameManagerComponent;				//!< ゲームマネージャーコンポーネント
    private Camera 						mainCamera;							//!< メインカメラコンポーネント
    private SceneController 			sceneControllerComponent;			//!< シーンコントローラー
    private ObjectPoolManager 			objectPoolManagerComponent;			//!< オブジェクトプールマネージャーコンポーネント
    private CRIManager 					criManagerComponent;				//!< CRIマネージャーコンポーネント
    private ResourceDownloadManager 	resourceDownloadManagerComponent;	//!< リソースダウンロードマネージャーコンポーネント
    private HttpConnectionManager 		httpConnectionManagerComponent;		//!< Http接続マネージャーコンポーネント

    /// <summary>
    /// Found and cached on the first SetHeaderDisp call; SetPlayerName, SetPlayerSoulCard and the
    /// other header setters use it without a null check, so they need Start (which calls
    /// SetHeaderDisp) to have run.
    /// </summary>
    private GameObject headerObject;	//!< ヘッダー
    /// <summary>
    /// Found and cached on the first SetFooterDisp call; UpdateFooterInfo does nothing while it is
    /// still null.
    /// </summary>
    private GameObject footerObject;	//!< フッター
    /// <summary>
    /// The one live WebViewObject, or null when no page is shown; OpenWebView, OpenInformation and
    /// CloseWebView share it, and OpenInformation reuses it rather than creating a second one.
    /// </summary>
    private WebViewObject webView;
    /// <summary>
    /// Position in GameManager's parallel info_popup_info_url and info_popup_info_info_id arrays;
    /// OpenInformation advances it past suppressed pages, CloseWebView steps it forward, and
    /// OnValueChangedToday keys the "not today" flag with it.
    /// </summary>
    private int informationIndex;
    /// <summary>
    /// While true, closing the web view moves to the next information page instead of tearing the
    /// view down; OpenInformation sets it whenever it shows a page and CloseWebView clears it when
    /// none are left.
    /// </summary>
    public bool IsOpenInformation;
    /// <summary>
    /// Raw dropdown indexes from the age form: the year is stored as an offset from 1960 and the
    /// month as 0 to 11; ButtonActionRegistration and BillingSendBirthYearMonthConnectionCallBack
    /// both turn them into a "YYYY-MM" string.
    /// </summary>
    public int DropdownYearIndex;
    public int DropdownMonthIndex;

    /// <summary>
    /// Buttons built from the coin product lineup, one per product, in the same order as
    /// billing_product_info_product_id so that a button's index is also the product index.
    /// </summary>
    private GameObject[] buttonPurchases;
    /// <summary>
    /// A non-interactive clone of the chosen product button, shown inside the confirmation window;
    /// destroyed by the YES and NO handlers.
    /// </summary>
    private GameObject selectButtonPurchases;

    /// <summary>
    /// Buttons built from the soul card lineup, indexed like the soul_card_shop_product_info
    /// arrays.
    /// </summary>
    private GameObject[] buttonSoulCard;
    private GameObject selectButtonSoulCard;

    /// <summary>
    /// Buttons built from the arena point exchange lineup; ArenaShopBuyConnectionCallBack reaches
    /// back into this array at selectIndex after a purchase.
    /// </summary>
    private GameObject[] buttonArenaShopItem;
    private GameObject selectButtonArenaShopItem;
    /// <summary>
    /// Shared by the coin, soul card and arena shops: ReceiveButtonActionEX sets it before a
    /// confirmation opens and the YES handlers and buy callbacks read it, so only one confirmation
    /// should be pending at a time.
    /// </summary>
    private int selectIndex;

    /// <summary>
    /// Set while a UnityPurchasing.Initialize call is in flight so PurchaseStoreInitialize cannot
    /// start a second one; OnInitialized and OnInitializeFailed both clear it.
    /// </summary>
    private bool isPurchaseStoreInitializeStarted;
    private bool isPurchaseStoreInitialized;
    /// <summary>
    /// Static, so the store controller and extensions stay shared by every MainFrame instance once
    /// initialised; PurchaseCurrency returns false and does nothing while the controller is null.
    /// </summary>
    private static IStoreController iStoreControllerComponent = null;
    private static IExtensionProvider iExtensionProviderComponent = null;
    /// <summary>
    /// Slot that the next OpenGeneralPurposeWindow call will use; it wraps modulo the window array
    /// length.
    /// </summary>
    private int generalPurposeWindowIndex;
    /// <summary>
    /// Ring of ten window slots; a null entry is a free slot, and IsOpenGeneralPurposeWindow checks
    /// for any non-null entry.
    /// </summary>
    private GameObject[] generalPurposeWindowObjects = new GameObject[10];
    public delegate void GeneralPurposeWindowCallBack(string objectName);
    /// <summary>
    /// Callback per window slot, kept parallel to generalPurposeWindowObjects so the pressed
    /// button's index selects both the window to destroy and the callback to run.
    /// </summary>
    private GeneralPurposeWindowCallBack[] generalPurposeWindowCallBackList = new GeneralPurposeWindowCallBack[10];
    /// <summary>
    /// First-in first-out queue of purchased but not yet deposited store products;
    /// billingDepositConnection always works on element 0 and the deposit callback removes it once
    /// the server accepts it.
    /// </summary>
    private List<Product> productList = new List<Product>();
    /// <summary>
    /// 0 for the normal duel option window, 1 for the PvP one; set by OpenDuelOptionEx and read by
    /// CloseDuelOption and OnClick_dispCardInfo to decide whether the mission, speed and navi
    /// panels are in play.
    /// </summary>
    private int duelOptionMode;

    //!< 画面解像度拡縮比（横）（デフォルト：最大表示領域を指定した際の訳値）
    public float ScreenWidthScale = 1.0f;

    //!< 画面解像度拡縮比（縦）（デフォルト：最大表示領域を指定した際の訳値）
    public float ScreenHeightScale =1.0f;

    /// <summary>
    /// Gate for every footer, header-menu and menu entry handler; while false those handlers do
    /// nothing, including the sound effect.
    /// </summary>
    private bool isHeaderFooterButtonEnable = true;

    /// <summary>
    /// While true, store callbacks leave the connecting overlay alone and show no error windows, so
    /// store setup can run unseen; ShowPurchaseWindow sets it to false before any store
    /// initialisation it triggers.
    /// </summary>
    public bool IsInitPurchaseBackGround = true;

    /// <summary>
    /// Empty constructor; all setup happens in Start, since MonoBehaviour components get their
    /// scene references there.
    /// </summary>
    public MainFrame()
    {
    }

    public void Start()
    {
        // The camera keeps a 640-unit-wide view and the half height grows with taller screens, but
        // never below 480 (a 960-unit-tall view): 1080x1920 gives 1920*0.5*640/1080 = 568.9, while
        // 1536x2048 gives 426.7, which is raised to 480.
        mainCamera = Camera.main;
        mainCamera.orthographicSize = Screen.height * 0.5f * 640f / Screen.width;
        mainCamera.orthographicSize = Mathf.Max(mainCamera.orthographicSize, 480f);
        // Pixels per reference unit against a 640x960 layout; on 1080x1920 these are 1.6875 and
        // 2.0, and ScreenHeightScale converts web view margins from reference units to pixels.
        ScreenWidthScale = Screen.width / 640f;
        ScreenHeightScale = Screen.height / 960f;
        Application.targetFrameRate = 60;

        // The component fields must be filled before SetFooterDisp below, because it calls
        // UpdateFooterInfo, which reads gameManagerComponent.
        sceneControllerComponent = Singleton<SceneController>.Instance;
        gameManagerComponent = GameManager.Instance;
        objectPoolManagerComponent = Singleton<ObjectPoolManager>.Instance;
        // Unlike the singletons, the sound manager is a component on a child of this object.
        criManagerComponent = gameObject.GetComponentInChildren<CRIManager>();
        resourceDownloadManagerComponent = Singleton<ResourceDownloadManager>.Instance;
        httpConnectionManagerComponent = Singleton<HttpConnectionManager>.Instance;

        GameManager.APP_VER = UniVersionManager.GetVersion();

        // Hidden at start; these calls also cache headerObject and footerObject for later setters.
        SetHeaderDisp(false);
        SetFooterDisp(false);

        // Restores saved settings, each with its default when no key exists: full volume (1.0) for
        // all three channels, push notifications on (1), OptionLobiRec off (0) and duel speed
        // normal (0).
        criManagerComponent.BGMVolume = PlayerPrefs.GetFloat("BGMVolume", 1.0f);
        criManagerComponent.SEVolume = PlayerPrefs.GetFloat("SEVolume", 1.0f);
        criManagerComponent.VoiceVolume = PlayerPrefs.GetFloat("VoiceVolume", 1.0f);
        gameManagerComponent.OptionPushNotification = PlayerPrefs.GetInt("OptionPushNotification", 1);
        gameManagerComponent.OptionLobiRec = PlayerPrefs.GetInt("OptionLobiRec", 0);
        gameManagerComponent.DuelOptionSpeed = PlayerPrefs.GetInt("DuelOptionSpeed", 0);

        // Registers for notifications at start; OpenOption and CloseOption ask for the device
        // token again later.
        NotificationController.RegisterForNotifications();
        NotificationController.GetDeviceToken();
    }

    public void Update()
    {
        // Repeated every frame with the same formula as Start, so orientation or resolution
        // changes are picked up.
        if (mainCamera != null)
        {
            mainCamera.orthographicSize = Screen.height * 0.5f * 640f / Screen.width;
            mainCamera.orthographicSize = Mathf.Max(mainCamera.orthographicSize, 480f);
            ScreenWidthScale = Screen.width / 640f;
            ScreenHeightScale = Screen.height / 960f;
        }

        //　ソウルカード
        if (gameManagerComponent.player_point_type != null)
        {
            // Stays null when no SOUL_CARD_FREE entry exists; string concatenation then treats it
            // as empty, and the previous free count is reused.
            string time = null;

            // player_point_type, player_point_amount and player_point_update_time are parallel
            // arrays, one entry per point kind.
            for (int i = 0; i < gameManagerComponent.player_point_type.Length; i++)
            {
                if (gameManagerComponent.player_point_type[i] == (int)PlayerPointType.SOUL_CARD_PAID)// 有償　eg:未課金
                {
                    // The paid count is shown as stored, with no regeneration.
                    gameManagerComponent.SoulCardInfoPaidSoulCards = (int)gameManagerComponent.player_point_amount[i];
                }
                else if (gameManagerComponent.player_point_type[i] == (int)PlayerPointType.SOUL_CARD_FREE)// 無償　eg:初期40枚
                {
                    // The update time is Unix seconds in UTC; converting it to local time lets it
                    // be compared with DateTime.Now.
                    DateTime dt = new DateTime(1970, 01, 01, 0, 0, 0, DateTimeKind.Utc).AddSeconds(gameManagerComponent.player_point_update_time[i]).ToLocalTime();
                    TimeSpan ts = DateTime.Now - dt;

                    // One free card regenerates per whole 30 minutes since the last update: 95
                    // elapsed minutes gives 3.
                    int minuteMultiplier = (int)(ts.TotalMinutes / 30);
                    // Time to the next card is 30:00 minus the time already spent in the current
                    // half hour; TimeSpan.Minutes drops whole hours, and since 60 is a multiple of
                    // 30 this still equals total minutes mod 30. For 47:10 elapsed, 47 % 30 = 17,
                    // so 30:00 - 17:10 = 12:50.
                    ts = new TimeSpan(0, 30, 0) - new TimeSpan(0, ts.Minutes % 30, ts.Seconds);
                    int minute = ts.Minutes;
                    int second = ts.Seconds;
                    // Free cards are capped at 5: a stored 3 plus 1 regenerated gives 4, but a
                    // stored 4 plus 3 still gives 5.
                    gameManagerComponent.SoulCardInfoFreeSoulCards = Mathf.Min(5, (int)(gameManagerComponent.player_point_amount[i] + minuteMultiplier));
 
                    // The countdown appears only while the cap is not reached, for example "
                    // [12:50]".
                    if (gameManagerComponent.SoulCardInfoFreeSoulCards < 5)//　１要素としてむりくりぶっこむしかない・・・
                    {
                        time = " [" + (minute % 30) + ":" + second.ToString("D2") + "]";
                    }
                    else
                    {
                        time = string.Empty;
                    }
                }
            }

            // The total holding is the sum of the regenerated free count and the paid count.
            gameManagerComponent.SoulCardInfoHasSoulCards = gameManagerComponent.SoulCardInfoFreeSoulCards + gameManagerComponent.SoulCardInfoPaidSoulCards;

            // Header text has the form free count, optional countdown, "+", paid count, for
            // example "4 [12:50]+10".
            SetPlayerSoulCard(gameManagerComponent.SoulCardInfoFreeSoulCards + time + "+" + gameManagerComponent.SoulCardInfoPaidSoulCards);
        }
    }

    /// <summary>
    /// Lets other screens check the same gate the footer and menu handlers use.
    /// </summary>
    public bool IsHeaderFooterButtonEnable()
    {
        return isHeaderFooterButtonEnable;
    }

    public void SetHeaderDisp(bool flag)
    {
        if (headerObject == null)
        {
            // Path is relative to this object; the lookup runs only until the header is cached.
            headerObject = gameObject.transform.Find("uGUI/Canvas/Header").gameObject;
        }

        if (headerObject != null)
        {
            headerObject.SetActive(flag);
        }
    }

    public void SetFooterDisp(bool flag)
    {
        if (footerObject == null)
        {
            footerObject = gameObject.transform.Find("uGUI/Canvas/Footer").gameObject;
        }

        if (footerObject != null)
        {
            footerObject.SetActive(flag);

            // The footer badges are refreshed every time the footer is shown or hidden, so event
            // state changes appear on the next toggle.
            UpdateFooterInfo();
        }
    }

    public void UpdateFooterInfo()
    {
        if (footerObject != null)
        {
            // Each footer button follows the same rule: when its event is open (non-zero flag) and
            // has an image URL, the sprite is loaded from cache or downloaded, the Frame is shown,
            // both images are made opaque and ChangeEventState(true) is called; otherwise the
            // Frame is hidden and the Image is made fully transparent.
            if (gameManagerComponent.open_event_info_story_event_info_is_open != 0 &&
                gameManagerComponent.open_event_info_story_event_info_image_url != null)
            {
                Sprite sp = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(gameManagerComponent.open_event_info_story_event_info_image_url, null, true);
                footerObject.transform.Find("StoryButton/Frame").gameObject.SetActive(true);
                footerObject.transform.Find("StoryButton/Frame").GetComponent<Image>().sprite = sp;
                footerObject.transform.Find("StoryButton/Frame").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                footerObject.transform.Find("StoryButton/Image").GetComponent<Image>().sprite = sp;
                footerObject.transform.Find("StoryButton/Image").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                footerObject.transform.Find("StoryButton").GetComponent<FooterButtonEventManager>().ChangeEventState(true);
            }
            else
            {
                footerObject.transform.Find("StoryButton/Frame").gameObject.SetActive(false);
                // Alpha 0 hides the event image while keeping the object active and its sprite
                // assigned.
                footerObject.transform.Find("StoryButton/Image").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                footerObject.transform.Find("StoryButton").GetComponent<FooterButtonEventManager>().ChangeEventState(false);
            }

            if (gameManagerComponent.open_event_info_duel_event_info_is_open != 0 &&
                gameManagerComponent.open_event_info_duel_event_info_image_url != null)
            {
                Sprite sp = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(gameManagerComponent.open_event_info_duel_event_info_image_url, null, true);
                footerObject.transform.Find("DuelButton/Frame").gameObject.SetActive(true);
                footerObject.transform.Find("DuelButton/Frame").GetComponent<Image>().sprite = sp;
                footerObject.transform.Find("DuelButton/Frame").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                footerObject.transform.Find("DuelButton/Image").GetComponent<Image>().sprite = sp;
                footerObject.transform.Find("DuelButton/Image").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                footerObject.transform.Find("DuelButton").GetComponent<FooterButtonEventManager>().ChangeEventState(true);
            }
            else
            {
                footerObject.transform.Find("DuelButton/Frame").gameObject.SetActive(false);
                footerObject.transform.Find("DuelButton/Image").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                footerObject.transform.Find("DuelButton").GetComponent<FooterButtonEventManager>().ChangeEventState(false);
            }

            if (gameManagerComponent.open_event_info_card_event_info_is_open != 0 &&
                gameManagerComponent.open_event_info_card_event_info_image_url != null)
            {
                Sprite sp = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(gameManagerComponent.open_event_info_card_event_info_image_url, null, true);
                footerObject.transform.Find("CardButton/Frame").gameObject.SetActive(true);
                footerObject.transform.Find("CardButton/Frame").GetComponent<Image>().sprite = sp;
                footerObject.transform.Find("CardButton/Frame").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                footerObject.transform.Find("CardButton/Image").GetComponent<Image>().sprite = sp;
                footerObject.transform.Find("CardButton/Image").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                footerObject.transform.Find("CardButton").GetComponent<FooterButtonEventManager>().ChangeEventState(true);
            }
            else
            {
                footerObject.transform.Find("CardButton/Frame").gameObject.SetActive(false);
                footerObject.transform.Find("CardButton/Image").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                footerObject.transform.Find("CardButton").GetComponent<FooterButtonEventManager>().ChangeEventState(false);
            }


            // The summon badge adds a once-per-day rule on top of the open and URL checks.
            if (gameManagerComponent.open_event_info_gacha_event_info_is_open != 0 &&
                gameManagerComponent.open_event_info_gacha_event_info_image_url != null)
            {
                bool value = true;
                // Reads the last date saved for this gacha event ID; with no saved value the
                // default year 2000 date is used, so the badge shows.
                DateTime dtOld = System.DateTime.Parse(PlayerPrefs.GetString("GachaEventEventID_" + gameManagerComponent.open_event_info_gacha_event_info_event_id, "2000/01/01 00:00:00"));
                DateTime dtNew = DateTime.Today;
                // CompareTo is positive only when today is a later day than the stored one: a
                // stored date of today hides the badge until tomorrow.
                value = 0 < dtNew.Date.CompareTo(dtOld.Date);
                if (value)
                {
                    Sprite sp = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(gameManagerComponent.open_event_info_gacha_event_info_image_url, null, true);
                    footerObject.transform.Find("SummonButton/Frame").gameObject.SetActive(true);
                    footerObject.transform.Find("SummonButton/Frame").GetComponent<Image>().sprite = sp;
                    footerObject.transform.Find("SummonButton/Frame").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                    footerObject.transform.Find("SummonButton/Image").GetComponent<Image>().sprite = sp;
                    footerObject.transform.Find("SummonButton/Image").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                    footerObject.transform.Find("SummonButton").GetComponent<FooterButtonEventManager>().ChangeEventState(true);
                }
                else
                {
                    footerObject.transform.Find("SummonButton/Frame").gameObject.SetActive(false);
                    footerObject.transform.Find("SummonButton/Image").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                    footerObject.transform.Find("SummonButton").GetComponent<FooterButtonEventManager>().ChangeEventState(false);
                }
            }
            else
            {
                footerObject.transform.Find("SummonButton/Frame").gameObject.SetActive(false);
                footerObject.transform.Find("SummonButton/Image").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                footerObject.transform.Find("SummonButton").GetComponent<FooterButtonEventManager>().ChangeEventState(false);
            }


            if (gameManagerComponent.open_event_info_shop_event_info_is_open != 0 &&
                gameManagerComponent.open_event_info_shop_event_info_image_url != null)
            {
                Sprite sp = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(gameManagerComponent.open_event_info_shop_event_info_image_url, null, true);
                footerObject.transform.Find("ShopButton/Frame").gameObject.SetActive(true);
                footerObject.transform.Find("ShopButton/Frame").GetComponent<Image>().sprite = sp;
                footerObject.transform.Find("ShopButton/Frame").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                footerObject.transform.Find("ShopButton/Image").GetComponent<Image>().sprite = sp;
                footerObject.transform.Find("ShopButton/Image").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                footerObject.transform.Find("ShopButton").GetComponent<FooterButtonEventManager>().ChangeEventState(true);
            }
            else
            {
                footerObject.transform.Find("ShopButton/Frame").gameObject.SetActive(false);
                footerObject.transform.Find("ShopButton/Image").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                footerObject.transform.Find("ShopButton").GetComponent<FooterButtonEventManager>().ChangeEventState(false);
            }
        }
    }

    public void SetHeaderFooterButtonEnable(bool value)
    {
        // Turning this off blocks the footer buttons, the header menu and every menu entry handler
        // below at once.
        isHeaderFooterButtonEnable = value;
    }

    public void ButtonActionMenu()
    {
        // Toggles the menu: it is opened when inactive and closed when active.
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            GameObject subObject = gameObject.transform.Find("uGUI/SubCanvas/Menu").gameObject;

            ButtonActionMenu(!subObject.activeSelf);
        }
    }

    public void ButtonActionMenu(bool flag)
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            // Also called with false by every menu entry, so choosing an entry plays this sound
            // before its own action.
            criManagerComponent.PlaySE("menu_kettei");
            GameObject subObject = gameObject.transform.Find("uGUI/SubCanvas/Menu").gameObject;
            subObject.SetActive(flag);
            Transform src = gameObject.transform.Find("uGUI/Canvas/Header/MenuButton");
            Transform dest = gameObject.transform.Find("uGUI/SubCanvas/Menu/MenuButton");

            // Moves the menu's copy of the menu button onto the header button's position, so the
            // button looks unmoved while the menu overlay is open.
            dest.position = src.position;
        }
    }
    public bool IsOpenMenu()
    {
        // Reports the menu panel's own active flag, ignoring its parents.
        GameObject subObject = gameObject.transform.Find("uGUI/SubCanvas/Menu").gameObject;

        return subObject.activeSelf;
    }


    /// <summary>
    /// The five footer handlers share one pattern: the gate and SceneController are checked, a
    /// sound is played and the target scene name is handed to SceneController, which performs the
    /// change.
    /// </summary>
    public void ButtonActionStory()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
			criManagerComponent.PlaySE("menu_kettei");
            sceneControllerComponent.SetNextSceneName("SceneStoryMenu");
        }
    }
    public void ButtonActionDuel()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
			criManagerComponent.PlaySE("menu_kettei");
            sceneControllerComponent.SetNextSceneName("SceneDuelMenu");
        }
    }
    public void ButtonActionCard()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
			criManagerComponent.PlaySE("menu_kettei");
            sceneControllerComponent.SetNextSceneName("SceneCardTop");
        }
    }
    public void ButtonActionSummon()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
			criManagerComponent.PlaySE("menu_kettei");
            sceneControllerComponent.SetNextSceneName("SceneSummonMenu");
        }
    }
    public void ButtonActionShop()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
			criManagerComponent.PlaySE("menu_kettei");
            sceneControllerComponent.SetNextSceneName("SceneShopMenu");
        }
    }

    /// <summary>
    /// Menu entries close the menu before acting, so the menu never stays open behind a web view or
    /// window.
    /// </summary>
    public void ButtonActionMenuInformation()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            // OpenWebView appends the player id to this URL when one is known.
            OpenWebView(httpConnectionManagerComponent.info_url);
        }
    }

    public void ButtonActionMenuProfile()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            sceneControllerComponent.SetNextSceneName("SceneProfile");
        }
    }

    public void ButtonActionMenuPCInfo()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            OpenPCInfo();
        }
    }

    public void ButtonActionMenuOption()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            OpenOption();
        }
    }

    public void ButtonActionMenuCommunity()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            OpenWebView(httpConnectionManagerComponent.community_url);
        }
    }

    public void ButtonActionMenuDuelArena()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            // Both duel entries load the same card menu scene, and only this flag tells a network
            // battle from a local one.
            gameManagerComponent.isNetworkBattle = true;
            sceneControllerComponent.SetNextSceneName("SceneCardMenu");
        }
    }

    public void ButtonActionMenuDuel()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            gameManagerComponent.isNetworkBattle = false;
            sceneControllerComponent.SetNextSceneName("SceneCardMenu");
        }
    }
    public void ButtonActionMenuStory()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            sceneControllerComponent.SetNextSceneName("SceneStoryMenu");
        }
    }

    public void ButtonActionMenuAnalyze()
    {
    }

    public void ButtonActionMenuDeck()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            // Already on the level-up scene: switch its mode in place instead of reloading the
            // scene, and only when it is not already in mode 1.
            if (sceneControllerComponent.GetCurrentSceneName() == "SceneCardLevelUp")
            {
                GameObject obj = GameObject.Find("/SceneCardLevelUp");
                if (obj != null)
                {
                    SceneCardLevelUp scene = obj.GetComponent<SceneCardLevelUp>();
                    if (scene != null)
                    {
                        if (scene.getMode() != 1)
                        {
                            ButtonActionMenu(false);
                            scene.setMode(1);
                        }
                    }
                }
            }
            else
            {
                // From any other scene, the mode and origin are stored in GameManager before the
                // scene is loaded.
                gameManagerComponent.SceneCardLevelUpState = 1;
                gameManagerComponent.SceneCardLevelUpBackScene = 0;//メニューから

                sceneControllerComponent.SetNextSceneName("SceneCardLevelUp");
            }
        }
    }

    public void ButtonActionMenuCardLevelup()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            // Same in-place switch as ButtonActionMenuDeck, but for mode 0.
            if (sceneControllerComponent.GetCurrentSceneName() == "SceneCardLevelUp")
            {
                GameObject obj = GameObject.Find("/SceneCardLevelUp");
                if (obj != null)
                {
                    SceneCardLevelUp scene = obj.GetComponent<SceneCardLevelUp>();
                    if(scene != null){
                        if (scene.getMode() != 0)
                        {
                            ButtonActionMenu(false);
                            scene.setMode(0);
                        }
                    }
                }
            }
            else
            {
                // State 0 matches the in-place mode 0 above; back scene 0 again marks entry from
                // the menu.
                gameManagerComponent.SceneCardLevelUpState = 0;
                gameManagerComponent.SceneCardLevelUpBackScene = 0;//メニューから

                sceneControllerComponent.SetNextSceneName("SceneCardLevelUp");
            }
        }
    }

    public void ButtonActionMenuAlbum()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            sceneControllerComponent.SetNextSceneName("SceneCardAlbum");
        }
    }

    public void ButtonActionMenuRecord()
    {
    }

    public void ButtonActionMenuRanking()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            sceneControllerComponent.SetNextSceneName("SceneRankingMenu");
        }
    }

    public void ButtonActionMenuFriend()
    {
    }

    public void ButtonActionMenuManual()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            string url = null;
            // A null, empty or literal "null" player_id all count as having no id, and the plain
            // URL is used.
            if (gameManagerComponent.player_id != null && 0 < gameManagerComponent.player_id.Length && gameManagerComponent.player_id != "null")
            {
                // The separator depends on whether a query already exists: a base with "?" gets
                // "&pid=...", otherwise "?pid=..." is added.
                if (0 <= httpConnectionManagerComponent.howto_url.IndexOf("?"))
                {
                    url = httpConnectionManagerComponent.howto_url + "&pid=" + gameManagerComponent.player_id;
                }
                else
                {
                    url = httpConnectionManagerComponent.howto_url + "?pid=" + gameManagerComponent.player_id;
                }
            }
            else
            {
                url = httpConnectionManagerComponent.howto_url;
            }
            // Because the URL now contains "pid=", OpenWebView does not append the id a second
            // time.
            OpenWebView(url);
        }
    }

    public void ButtonActionMenuCredit()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            OpenWebView(httpConnectionManagerComponent.credit_url);

            // The credits track is started after the page opens; CloseWebView switches back to the
            // previous BGM when "ending" is still playing.
            criManagerComponent.PlayBGM("ending");
        }
    }

    public void ButtonActionMenuOther()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            string url = null;
            if (gameManagerComponent.player_id != null && 0 < gameManagerComponent.player_id.Length && gameManagerComponent.player_id != "null")
            {
                if (0 <= httpConnectionManagerComponent.link_url.IndexOf("?"))
                {
                    url = httpConnectionManagerComponent.link_url + "&pid=" + gameManagerComponent.player_id;
                }
                else
                {
                    url = httpConnectionManagerComponent.link_url + "?pid=" + gameManagerComponent.player_id;
                }
            }
            else
            {
                url = httpConnectionManagerComponent.link_url;
            }
            OpenWebView(url);
        }
    }

    public void ButtonActionMenuBackup()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            // A GUID is made once per install and reused; "null" is the marker for not yet
            // created.
            string guid = PlayerPrefs.GetString("GUID", "null");
            if (guid == "null")
            {
                guid = System.Guid.NewGuid().ToString();
                PlayerPrefs.SetString("GUID", guid);
                // Saved at once so that the same identifier is sent next time, even if the app
                // exits before PlayerPrefs would otherwise be written.
                PlayerPrefs.Save();
            }
            // The backup page receives the GUID and a type parameter; OpenWebView may still add
            // the player id.
            OpenWebView("https://backup.example/ntv/116/reg/top?UUID=" + guid + "&type=2");
        }
    }

    public void ButtonActionMenuHome()
    {
        if (isHeaderFooterButtonEnable && sceneControllerComponent != null)
        {
            ButtonActionMenu(false);
            sceneControllerComponent.SetNextSceneName("SceneMyPage");
        }
    }

    public void SetPlayerName(string playerName)
    {
        // Needs headerObject to be cached already (done by SetHeaderDisp in Start).
        Text textChild = headerObject.transform.Find("PlayerName").gameObject.GetComponent<Text>();
        textChild.text = playerName;
    }

    public void SetPlayerTitle(long titleUniqID)
    {
        // Two lookups: the owned-title unique ID is resolved to a title ID, then to an index into
        // TitleMasterDataList, whose TitleName is shown.
        int titleId = GameUtil.GetPlayerTitleId(gameManagerComponent, titleUniqID);
        int titleMasterIndex = GameUtil.GetPlayerTitleMasterIndex(gameManagerComponent, titleId);
        Text textChild = headerObject.transform.Find("PlayerTitle").gameObject.GetComponent<Text>();
        textChild.text = gameManagerComponent.TitleMasterDataList[titleMasterIndex].TitleName;
    }

    public void SetPlayerHasCoin(int hasCoin)
    {
        Text textChild = headerObject.transform.Find("PlayerMoney").gameObject.GetComponent<Text>();
        textChild.text = hasCoin.ToString();
    }

    public void SetPlayerSoulCard(string soulCard)
    {
        Text textChild = headerObject.transform.Find("SoulCardNum").gameObject.GetComponent<Text>();
        textChild.text = soulCard;
    }

    public void SetPlayerLevel(int playerLevel , bool isPlus)
    {
        // Level display and its plus marker are delegated to the header's LevelNumDispController.
        headerObject.transform.Find("ExpGauge/Level").gameObject.GetComponent<LevelNumDispController>().SetLevelNum(playerLevel, isPlus);
    }

    public void SetPlayerExp(long playerExp)
    {
        // Only the progress within the current hundred fills the gauge: 1234 exp gives 34 / 100 =
        // 0.34.
        headerObject.transform.Find("ExpGauge").gameObject.GetComponent<Image>().fillAmount = (playerExp % 100) / 100.0f;
    }

    /// <summary>
    /// Margins are in pixels for left and right and in 960-tall reference units for top and bottom;
    /// the default bottom of 150 leaves room for the uGUI close controls. isToday shows the "not
    /// today" toggle.
    /// </summary>
    public void OpenWebView(string url, int left = 0, int top = 0, int right = 0, int bottom = 150, bool isToday = false)
    {
        // Called first so at most one WebViewObject exists; this runs CloseWebView's full logic,
        // including its close sound and, while IsOpenInformation is set, the move to the next
        // information page.
        CloseWebView();
        // The player id is appended only when known and only if the URL has no "pid=" yet, so
        // callers that already added it are left unchanged.
        if (gameManagerComponent.player_id != null && 0 < gameManagerComponent.player_id.Length && gameManagerComponent.player_id != "null" && url.IndexOf("pid=") == -1)
        {
            if (0 <= url.IndexOf("?"))
            {
                url = url + "&pid=" + gameManagerComponent.player_id;
            }
            else
            {
                url = url + "?pid=" + gameManagerComponent.player_id;
            }
        }

        // A fresh GameObject is made for every page; CloseWebView destroys it.
        webView = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
        // Init takes a fixed mobile browser user-agent string and no callbacks.
        webView.Init(null, false, "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53", null, null, false);
        webView.LoadURL(url);
        // Top and bottom are scaled by ScreenHeightScale: bottom 150 on a 1920-pixel-tall screen
        // becomes 300 pixels.
        webView.SetMargins(left, (int)(top * ScreenHeightScale), right, (int)(bottom * ScreenHeightScale));
        webView.SetVisibility(true);
        // The uGUI WebView panel holds the controls around the native view; IsOpenWebView also
        // treats it as open.
        gameObject.transform.Find("uGUI/SubCanvas/WebView").gameObject.SetActive(true);
        gameObject.transform.Find("uGUI/SubCanvas/WebView/today").gameObject.SetActive(isToday);
    }

    public void CloseWebView()
    {
        // Credits music started by ButtonActionMenuCredit is replaced by the BGM that was playing
        // before it.
        if (criManagerComponent.GetBGMName() == "ending")
        {
            criManagerComponent.PlayBGM(criManagerComponent.GetOldBGMName());
        }

        criManagerComponent.PlaySE("menu_kettei2");

        // In information mode a close means "next page": the index is advanced and OpenInformation
        // tries to show the next page in the same view.
        if (IsOpenInformation)
        {
            informationIndex++;
            if (OpenInformation() == false)
            {
                // No page left: leave information mode and tear everything down as a normal close
                // does.
                IsOpenInformation = false;

                if (webView != null)
                {
                    webView.SetVisibility(false);
                    GameObject webViewObject = webView.gameObject;
                    if (webViewObject != null)
                    {
                        // The native view is hidden first, then its GameObject is destroyed and
                        // both references cleared, so IsOpenWebView falls back to the panel state.
                        UnityEngine.Object.Destroy(webViewObject);
                        webViewObject = null;
                    }
                    webView = null;
                }
                gameObject.transform.Find("uGUI/SubCanvas/WebView/today").gameObject.SetActive(false);
                gameObject.transform.Find("uGUI/SubCanvas/WebView").gameObject.SetActive(false);

                // ホームでのインフォメーション表示後ならば、ログボの発声
                GameObject obj = GameObject.Find("/SceneMyPage/uGUI/SubCanvas/LoginBonus");
                // GameObject.Find only returns active objects, so the voice plays only while the
                // home screen's login bonus panel is actually shown.
                if (obj != null)
                {
                    criManagerComponent.PlayVOICE("voice_b_056");
                }

            }
        }
        else
        {
            // Normal close: native view hidden and destroyed, then the toggle and panel hidden.
            if (webView != null)
            {
                webView.SetVisibility(false);
                GameObject webViewObject = webView.gameObject;
                if (webViewObject != null)
                {
                    UnityEngine.Object.Destroy(webViewObject);
                    webViewObject = null;
                }
                webView = null;
            }
            gameObject.transform.Find("uGUI/SubCanvas/WebView/today").gameObject.SetActive(false);
            gameObject.transform.Find("uGUI/SubCanvas/WebView").gameObject.SetActive(false);
        }
    }

    public bool IsOpenWebView()
    {
        // Open if either the native view exists or the uGUI panel is active.
        return webView != null || gameObject.transform.Find("uGUI/SubCanvas/WebView").gameObject.activeSelf;
    }

    /// <summary>
    /// Shows the first information page from informationIndex onward that is not suppressed for
    /// today, and returns whether one was shown.
    /// </summary>
    public bool OpenInformation()
    {
        bool useViewPager = false;

        if (gameManagerComponent.info_popup_info_url != null)
        {
            while (informationIndex < gameManagerComponent.info_popup_info_url.Length)
            {
                // Per-info key with "0" as the default, so a page that never had its "not today"
                // box checked is always eligible.
                string date = PlayerPrefs.GetString("IID" + gameManagerComponent.info_popup_info_info_id[informationIndex], "0");

                if (date == "0")
                {
                    IsOpenInformation = true;
                    // Reuses the existing view so that paging through information does not create
                    // extra WebViewObjects.
                    if (webView == null)
                    {
                        webView = (new GameObject( "WebViewObject" )).AddComponent<WebViewObject>();
                        webView.Init(null, false, "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53", null, null, false);
                    }
                    webView.LoadURL(gameManagerComponent.info_popup_info_url[informationIndex]);
                    // Fixed margins equal to OpenWebView's defaults: no top margin and a 150-unit
                    // bottom.
                    webView.SetMargins(0, (int)(0.0f * ScreenHeightScale), 0, (int)(150.0f * ScreenHeightScale));
                    webView.SetVisibility(true);
                    gameObject.transform.Find("uGUI/SubCanvas/WebView").gameObject.SetActive(true);
                    gameObject.transform.Find("uGUI/SubCanvas/WebView/today").gameObject.SetActive(true);
                    // The "not today" toggle starts unchecked for every page shown.
                    gameObject.transform.Find("uGUI/SubCanvas/WebView/today").gameObject.GetComponent<Toggle>().isOn = false;
                    useViewPager = true;
                    break;
                }
                else
                {
                    // The stored value is DateTime.ToBinary written as a decimal string by
                    // OnValueChangedToday.
                    DateTime dt = DateTime.FromBinary(Convert.ToInt64(date));
                    // Suppression lasts only for the day it was set: a date saved today equals
                    // DateTime.Today and is skipped, while on any later day it is earlier and the
                    // page shows again.
                    if (DateTime.Compare(dt, DateTime.Today) < 0)
                    {
                        IsOpenInformation = true;
                        if (webView == null)
                        {
                            webView = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
                            webView.Init(null, false, "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53", null, null, false);
                        }
                        webView.LoadURL(gameManagerComponent.info_popup_info_url[informationIndex]);
                        webView.SetMargins(0, (int)(0.0f * ScreenHeightScale), 0, (int)(150.0f * ScreenHeightScale));
                        webView.SetVisibility(true);
                        gameObject.transform.Find("uGUI/SubCanvas/WebView").gameObject.SetActive(true);
                        gameObject.transform.Find("uGUI/SubCanvas/WebView/today").gameObject.SetActive(true);
                        gameObject.transform.Find("uGUI/SubCanvas/WebView/today").gameObject.GetComponent<Toggle>().isOn = false;
                        useViewPager = true;
                        break;
                    }
                }
                // Only suppressed pages reach here; the index moves on and the loop tries the next
                // page.
                informationIndex++;
            }
        }

        // False means no page was left from informationIndex to the end, which CloseWebView takes
        // as the signal to close.
        return useViewPager;
    }

    public void OnValueChangedToday()
    {
        criManagerComponent.PlaySE("menu_kettei2");

        // The toggle state is applied to the page at informationIndex, the one currently on
        // screen.
        bool check = gameObject.transform.Find("uGUI/SubCanvas/WebView/today").gameObject.GetComponent<Toggle>().isOn;
        if (check == true)
        {
            DateTime dt = DateTime.Today;
            // Saving today's date suppresses this info ID for the rest of the day; unchecking
            // deletes the key, which makes the page eligible again through the "0" default.
            PlayerPrefs.SetString("IID" + gameManagerComponent.info_popup_info_info_id[informationIndex], dt.ToBinary().ToString());
        }
        else
        {
            PlayerPrefs.DeleteKey("IID" + gameManagerComponent.info_popup_info_info_id[informationIndex]);
        }
    }

    // Slider.onValueChangedに登録した(まとめて処理してみた)
    public void ChangeBGMVolume()
    {
        // Applies the option slider value to playback at once; nothing is written to PlayerPrefs
        // until SetBGMVolume runs from CloseOption.
        criManagerComponent.SetBGMVolume(gameObject.transform.Find("uGUI/SubCanvas/Option/Window/BGM/Slider").gameObject.GetComponent<Slider>().value);
    }
    // Slider.onValueChangedに登録した(まとめて処理してみた)
    public void ChangeBGMVolume2()
    {
        // Same live update, driven by the slider in the duel option window instead.
        criManagerComponent.SetBGMVolume(gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/BGM/Slider").gameObject.GetComponent<Slider>().value);
    }

    //Slider.onValueChangedから呼ぶと再生・停止などをするのですが，呼んでいません（ｷﾗｯ
    public void SetBGMVolume(float vol)
    {
        // The persisting path: sets the manager property and stores the value that Start and
        // OpenOption read back.
        criManagerComponent.BGMVolume = vol;
        PlayerPrefs.SetFloat("BGMVolume", vol);
    }

    // Slider.onValueChangedに登録した(まとめて処理してみた)
    public void ChangeSEVolume()
    {
        // Live SE update from the option window slider.
        criManagerComponent.SetSEVolume(gameObject.transform.Find("uGUI/SubCanvas/Option/Window/SE/Slider").gameObject.GetComponent<Slider>().value);
    }

    // Slider.onValueChangedに登録した(まとめて処理してみた)
    public void ChangeSEVolume2()
    {
        // Live SE update from the duel option window slider.
        criManagerComponent.SetSEVolume(gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/SE/Slider").gameObject.GetComponent<Slider>().value);
    }

    // Slider.onValueChangedに登録した(まとめて処理してみた)
    public void ChangeVoiceVolume()
    {
        // Live voice update from the option window slider.
        criManagerComponent.SetVoiceVolume(gameObject.transform.Find("uGUI/SubCanvas/Option/Window/Voice/Slider").gameObject.GetComponent<Slider>().value);
    }

    // Slider.onValueChangedに登録した(まとめて処理してみた)
    public void ChangeVoiceVolume2()
    {
        // Live voice update from the duel option window slider.
        criManagerComponent.SetVoiceVolume(gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/Voice/Slider").gameObject.GetComponent<Slider>().value);
    }

    //Slider.onValueChangedから呼ぶと再生・停止などをするのですが，呼んでいません（ｷﾗｯ
    public void SetSEVolume(float vol)
    {
        // Persists the SE volume read by Start and OpenOption.
        criManagerComponent.SEVolume = vol;
        PlayerPrefs.SetFloat("SEVolume", vol);
    }

    //Slider.onValueChangedから呼ぶと再生・停止などをするのですが，呼んでいません（ｷﾗｯ
    public void SetVoiceVolume(float vol)
    {
        // Persists the voice volume read by Start and OpenOption.
        criManagerComponent.VoiceVolume = vol;
        PlayerPrefs.SetFloat("VoiceVolume", vol);
    }

    public void SetPUSH(int value)
    {
        // 1 is on and 0 is off, as written by CloseOption; the value is kept in GameManager and in
        // PlayerPrefs.
        gameManagerComponent.OptionPushNotification = value;
        PlayerPrefs.SetInt("OptionPushNotification", value);
    }

    public void SetLobi(int value)
    {
        // 1 is on and 0 is off; same pattern as SetPUSH.
        gameManagerComponent.OptionLobiRec = value;
        PlayerPrefs.SetInt("OptionLobiRec", value);
    }

    public void OpenOption()
    {
        // Sliders are loaded from PlayerPrefs, not from the live manager values, so unsaved slider
        // moves from an earlier visit are dropped.
        gameObject.transform.Find("uGUI/SubCanvas/Option").gameObject.SetActive(true);
        gameObject.transform.Find("uGUI/SubCanvas/Option/Window/BGM/Slider").gameObject.GetComponent<Slider>().value = PlayerPrefs.GetFloat("BGMVolume", 1.0f);
        gameObject.transform.Find("uGUI/SubCanvas/Option/Window/SE/Slider").gameObject.GetComponent<Slider>().value = PlayerPrefs.GetFloat("SEVolume", 1.0f);
        gameObject.transform.Find("uGUI/SubCanvas/Option/Window/Voice/Slider").gameObject.GetComponent<Slider>().value = PlayerPrefs.GetFloat("VoiceVolume", 1.0f);

        // The device token decides whether push settings can be changed at all.
        string token = NotificationController.GetDeviceToken();
        Debug.Log("token[" + token + "]");

        // With a token the saved choice is shown; without one both toggles are forced to OFF and
        // locked.
        if (token != null && 0 < token.Length)
        {
            bool value = PlayerPrefs.GetInt("OptionPushNotification", 1) == 1;
            gameObject.transform.Find("uGUI/SubCanvas/Option/Window/PUSH/ToggleGroup/ToggleON").gameObject.GetComponent<Toggle>().isOn = value;
            gameObject.transform.Find("uGUI/SubCanvas/Option/Window/PUSH/ToggleGroup/ToggleOFF").gameObject.GetComponent<Toggle>().isOn = !value;
        }
        else
        {
            gameObject.transform.Find("uGUI/SubCanvas/Option/Window/PUSH/ToggleGroup/ToggleON").gameObject.GetComponent<Toggle>().isOn = false;
            gameObject.transform.Find("uGUI/SubCanvas/Option/Window/PUSH/ToggleGroup/ToggleOFF").gameObject.GetComponent<Toggle>().isOn = true;
            gameObject.transform.Find("uGUI/SubCanvas/Option/Window/PUSH/ToggleGroup/ToggleON").gameObject.GetComponent<Toggle>().interactable = false;
            gameObject.transform.Find("uGUI/SubCanvas/Option/Window/PUSH/ToggleGroup/ToggleOFF").gameObject.GetComponent<Toggle>().interactable = false;
        }


        // The recording toggles follow the same pattern, gated on the SDK bridge's IsSupported
        // instead of a token.
        if ( Kayac.Lobi.SDK.LobiRecBridge.IsSupported() )
        {
            bool value = PlayerPrefs.GetInt("OptionLobiRec", 0) == 1;
            gameObject.transform.Find("uGUI/SubCanvas/Option/Window/Lobi/ToggleGroup/ToggleON").gameObject.GetComponent<Toggle>().isOn = value;
            gameObject.transform.Find("uGUI/SubCanvas/Option/Window/Lobi/ToggleGroup/ToggleOFF").gameObject.GetComponent<Toggle>().isOn = !value;
       }
        else
        {
            gameObject.transform.Find("uGUI/SubCanvas/Option/Window/Lobi/ToggleGroup/ToggleON").gameObject.GetComponent<Toggle>().isOn = false;
            gameObject.transform.Find("uGUI/SubCanvas/Option/Window/Lobi/ToggleGroup/ToggleOFF").gameObject.GetComponent<Toggle>().isOn = true;
            gameObject.transform.Find("uGUI/SubCanvas/Option/Window/Lobi/ToggleGroup/ToggleON").gameObject.GetComponent<Toggle>().interactable = false;
            gameObject.transform.Find("uGUI/SubCanvas/Option/Window/Lobi/ToggleGroup/ToggleOFF").gameObject.GetComponent<Toggle>().interactable = false;
        }
    }

    public bool IsOpenOption()
    {
        return gameObject.transform.Find("uGUI/SubCanvas/Option").gameObject.activeSelf;
    }

    /// <summary>
    /// Order matters: settings are saved, the overlay is started and the window closed, then the
    /// push request is sent; PushNotificationConnectionCallBack ends the overlay.
    /// </summary>
    public void CloseOption()
    {
        criManagerComponent.PlaySE("menu_kettei2");

        SetBGMVolume(gameObject.transform.Find("uGUI/SubCanvas/Option/Window/BGM/Slider").gameObject.GetComponent<Slider>().value);
        SetSEVolume(gameObject.transform.Find("uGUI/SubCanvas/Option/Window/SE/Slider").gameObject.GetComponent<Slider>().value);
        SetVoiceVolume(gameObject.transform.Find("uGUI/SubCanvas/Option/Window/Voice/Slider").gameObject.GetComponent<Slider>().value);
        // ON checked maps to 1 and anything else to 0; this works because the two toggles belong
        // to one toggle group.
        SetPUSH(gameObject.transform.Find("uGUI/SubCanvas/Option/Window/PUSH/ToggleGroup/ToggleON").gameObject.GetComponent<Toggle>().isOn ? 1 : 0);
        SetLobi(gameObject.transform.Find("uGUI/SubCanvas/Option/Window/Lobi/ToggleGroup/ToggleON").gameObject.GetComponent<Toggle>().isOn ? 1 : 0);
        StartCoroutine(sceneControllerComponent.StartConnectingScene());
        gameObject.transform.Find("uGUI/SubCanvas/Option").gameObject.SetActive(false);

        string token = NotificationController.GetDeviceToken();

        // Switching on needs both the saved preference and a non-empty token; otherwise the server
        // is told to switch off.
        if (gameManagerComponent.OptionPushNotification != 0 && token != null && 0 < token.Length)
        {
            httpConnectionManagerComponent.PushNotificationOnConnection(PushNotificationConnectionCallBack, token);
        }
        else
        {
            httpConnectionManagerComponent.PushNotificationOffConnection(PushNotificationConnectionCallBack);
        }
    }

    public void PushNotificationConnectionCallBack()
    {
        // Ends the overlay started in CloseOption, whatever the request result.
        StartCoroutine(sceneControllerComponent.EndConnectingScene());
    }

    public void SetNavi(int value)
    {
        gameManagerComponent.DuelOptionNavi = value;
        // value 1 turns the duel navigation on.
        PlayerPrefs.SetInt("DuelOptionNavi", value);
        //　画面横での、0/1反転のバグの対処
        for (int i = 1; i <= 25; i++)
        {
            // Each of the 25 tutorial flags is written as the inverse of value: navigation on (1)
            // stores 0 in every flag, meaning "not yet seen".
            PlayerPrefs.SetInt("BattleTutorialFlag" + i, 1 - value);
        }
    }

    /// <summary>
    /// Navigation counts as on (1) when any of the 25 flags is 0; it is off only when all are 1.
    /// </summary>
    public int GetNavi()
    {
        int dispAll = 0;
        for (int i = 1; i <= 25; i++)
        {
            // A missing flag defaults to 0, so a fresh install reports navigation on.
            if (PlayerPrefs.GetInt("BattleTutorialFlag" + i, 0) == 0)
            {
                dispAll = 1;
                break;
            }
        }
        // The derived value is also written back to GameManager, so CloseDuelOption compares
        // against the current state.
        gameManagerComponent.DuelOptionNavi = dispAll;
        return dispAll;
    }

    public void OpenDuelOption()
    {
        // Normal duel option window (mode 0).
        OpenDuelOptionEx(0);
    }

    public void OpenPvpDuelOption()
    {
        // PvP duel option window (mode 1), which hides missions, speed and navigation.
        OpenDuelOptionEx(1);
    }
    public void OpenDuelOptionEx(int mode)
    {
        // Kept so CloseDuelOption saves speed and navigation only for the mode that showed them.
        duelOptionMode = mode;
        criManagerComponent.PlaySE("menu_kettei");
        gameObject.transform.Find("uGUI/SubCanvas/DuelOption").gameObject.SetActive(true);
        if (mode == 0)
        {
            // Missions are listed only for story battles; both slots are hidden first and filled
            // from the scenario text.
            if (gameManagerComponent.BattleKind == (int)ConstantManager.BattleKind.STORY)
            {
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/MissionInfo").gameObject.SetActive(true);
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/MissionInfo/Mission_01").gameObject.SetActive(false);
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/MissionInfo/Mission_02").gameObject.SetActive(false);


                string[] tmpStr = null;

                string fileName = null;
                // The asset bundle name comes from the story category and chapter; for any other
                // category fileName stays null.
                if (gameManagerComponent.SelectStoryCategoryID == (int)ConstantManager.ScenarioCategory.STORY)//「メイン」ストーリー
                {
                    fileName = "scenario_m_c" + gameManagerComponent.SelectChapterID;
                }
                else if (gameManagerComponent.SelectStoryCategoryID == (int)ConstantManager.ScenarioCategory.CHARACTER)// 「サブ」ストーリー
                {
                    fileName = "scenario_c_c" + gameManagerComponent.SelectChapterID;
                }
                else if (gameManagerComponent.SelectStoryCategoryID == (int)ConstantManager.ScenarioCategory.EVENT)// 「特殊」ストーリー
                {
                    fileName = "scenario_e_c" + gameManagerComponent.SelectChapterID;
                }
                // Entry key built from chapter, section and paragraph: chapter 2, section 3,
                // paragraph 1 gives "P0_c2_s3_p1".
                string fileForm = "P0_c" + gameManagerComponent.SelectChapterID + "_s" + gameManagerComponent.SelectSectionID + "_p" + gameManagerComponent.SelectParagraphID;
                string contentStr = ResourceDownloadManager.GetTextFromAssetBundle(fileName, fileForm);

                // Each line is split on ':'; only lines whose first field is "DUEL" matter here.
                tmpStr = contentStr.Split(new Char[] { '\n' });
                for (int i = 0; i < tmpStr.Length; i++)
                {
                    string[] tmpStr2 = tmpStr[i].Split(new Char[] { ':' });
                    if (tmpStr2[0] == "DUEL")
                    {
                        // Fields from index 4 onward are mission entries; j counts filled slots
                        // and stops the loop after three.
                        for (int j = 1, k = 4; k < tmpStr2.Length && j < 4; k++)
                        {
                            string[] cmd = tmpStr2[k].Split(new Char[] { ',' });
                            // An entry is "missionID" or "missionID,value"; the ID must be an
                            // integer, since int.Parse throws on anything else.
                            int missionID = int.Parse(cmd[0]);

                            // Linear search for the ID in MissionMasterDataList; an ID with no
                            // match is skipped without using a slot.
                            for (int l = 0; l < gameManagerComponent.MissionMasterDataList.Length; l++)
                            {
                                if (missionID == gameManagerComponent.MissionMasterDataList[l].MissionID)
                                {
                                    string missionText = null;
                                    if (2 <= cmd.Length)
                                    {
                                        // The first "$" and every other "$" in the master text are
                                        // replaced by the value: entry "12,3" with text "Win in $
                                        // turns" becomes "Win in 3 turns".
                                        missionText = gameManagerComponent.MissionMasterDataList[l].MissionText.Replace("$", cmd[1]);// 変換
                                    }
                                    else
                                    {
                                        missionText = gameManagerComponent.MissionMasterDataList[l].MissionText;// 変換なし
                                    }
                                    gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/MissionInfo/Mission_0" + j).gameObject.SetActive(true);
                                    gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/MissionInfo/Mission_0" + j).GetComponent<Text>().text = missionText;
                                    // A slot is used only after a match, so unknown IDs leave no
                                    // gaps between the shown missions.
                                    j++;
                                    break;
                                }
                            }
                        }
                    }
                }
            }


            gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed").gameObject.SetActive(true);
            // Speed is reloaded from PlayerPrefs: 0 normal, 1 auto, 2 double.
            gameManagerComponent.DuelOptionSpeed = PlayerPrefs.GetInt("DuelOptionSpeed", 0);
            // Exactly one of the three toggles is left checked to match the saved speed.
            if (gameManagerComponent.DuelOptionSpeed == 2)
            {
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed/ToggleGroup/ToggleNormal").gameObject.GetComponent<Toggle>().isOn = false;
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed/ToggleGroup/ToggleAuto").gameObject.GetComponent<Toggle>().isOn = false;
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed/ToggleGroup/ToggleX2").gameObject.GetComponent<Toggle>().isOn = true;
            }
            else if (gameManagerComponent.DuelOptionSpeed == 1)
            {
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed/ToggleGroup/ToggleNormal").gameObject.GetComponent<Toggle>().isOn = false;
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed/ToggleGroup/ToggleX2").gameObject.GetComponent<Toggle>().isOn = false;
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed/ToggleGroup/ToggleAuto").gameObject.GetComponent<Toggle>().isOn = true;
            }
            else
            {
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed/ToggleGroup/ToggleAuto").gameObject.GetComponent<Toggle>().isOn = false;
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed/ToggleGroup/ToggleX2").gameObject.GetComponent<Toggle>().isOn = false;
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed/ToggleGroup/ToggleNormal").gameObject.GetComponent<Toggle>().isOn = true;
            }

            gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelNavi").gameObject.SetActive(true);
            // Navigation state is derived from the tutorial flags, not read from a stored setting.
            bool value = GetNavi() == 1;
            gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelNavi/ToggleGroup/ToggleON").gameObject.GetComponent<Toggle>().isOn = value;
            gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelNavi/ToggleGroup/ToggleOFF").gameObject.GetComponent<Toggle>().isOn = !value;
        }
        else
        {
            // PvP mode hides missions, speed and navigation, leaving only the deck information.
            gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/MissionInfo").gameObject.SetActive(false);
            gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed").gameObject.SetActive(false);
            gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelNavi").gameObject.SetActive(false);
        }
        // Both modes end by letting the battle scene decide whether to show deck information.
        dispDeckInfo();
    }
    public void CloseDuelOption()
    {
        criManagerComponent.PlaySE("menu_kettei2");
        // Settings are read back only in mode 0, because the PvP window never showed them.
        if (duelOptionMode == 0)
        {
            gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/MissionInfo").gameObject.SetActive(false);
            gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/MissionInfo/Mission_01").gameObject.SetActive(false);
            gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/MissionInfo/Mission_02").gameObject.SetActive(false);

            bool normal = gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed/ToggleGroup/ToggleNormal").gameObject.GetComponent<Toggle>().isOn;
            bool auto = gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed/ToggleGroup/ToggleAuto").gameObject.GetComponent<Toggle>().isOn;
            bool x2 = gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed/ToggleGroup/ToggleX2").gameObject.GetComponent<Toggle>().isOn;
            // Checked from the fastest option down, so if several toggles were on, double speed
            // wins over auto and auto over normal.
            if (x2)
            {
                gameManagerComponent.DuelOptionSpeed = 2;
            }
            else if (auto)
            {
                gameManagerComponent.DuelOptionSpeed = 1;
            }
            else
            {
                gameManagerComponent.DuelOptionSpeed = 0;
            }
            PlayerPrefs.SetInt("DuelOptionSpeed", gameManagerComponent.DuelOptionSpeed);

            int value = gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelNavi/ToggleGroup/ToggleON").gameObject.GetComponent<Toggle>().isOn ? 1 : 0;
            // SetNavi runs only on a real change, so the 25 tutorial flags are not rewritten when
            // the user left navigation alone.
            if (value != gameManagerComponent.DuelOptionNavi)
            {
                SetNavi(value);
            }
        }
        gameObject.transform.Find("uGUI/SubCanvas/DuelOption").gameObject.SetActive(false);
    }

    public void OpenPCInfo()
    {
        // Shows paid, free and total coin counts straight from GameManager's coin info.
        gameObject.transform.Find("uGUI/SubCanvas/CoinInfo").gameObject.SetActive(true);
        gameObject.transform.Find("uGUI/SubCanvas/CoinInfo/text1n").GetComponent<Text>().text = string.Empty + gameManagerComponent.coin_info_has_paid_coins;
        gameObject.transform.Find("uGUI/SubCanvas/CoinInfo/text2n").GetComponent<Text>().text = string.Empty + gameManagerComponent.coin_info_has_free_coins;
        gameObject.transform.Find("uGUI/SubCanvas/CoinInfo/text3n").GetComponent<Text>().text = string.Empty + gameManagerComponent.coin_info_has_coins;
    }

    public bool IsOpenPCInfo()
    {
        return gameObject.transform.Find("uGUI/SubCanvas/CoinInfo").gameObject.activeSelf;
    }

    public void ClosePCInfo()
    {
        criManagerComponent.PlaySE("menu_kettei2");
        gameObject.transform.Find("uGUI/SubCanvas/CoinInfo").gameObject.SetActive(false);
    }

    /// <summary>
    /// flag false shows the lineup without the tap guard, coin box and close button, so the window
    /// can be embedded in another screen.
    /// </summary>
    public void ShowSoulPurchaseWindow(bool flag = true)
    {
        gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseWindow").gameObject.SetActive(true);
        gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseWindow/TapGuard").gameObject.SetActive(flag);
        gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseWindow/PCWaku").gameObject.SetActive(flag);
        if (flag)
        {
            gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseWindow/PCWaku/Num").GetComponent<Text>().text = gameManagerComponent.coin_info_has_coins.ToString();
        }
        gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseWindow/ButtonClose").gameObject.SetActive(flag);
        // The overlay starts before the lineup request; SoulCardShopGetLineupConnectionCallBack
        // ends it.
        StartCoroutine(sceneControllerComponent.StartConnectingScene());
        httpConnectionManagerComponent.SoulCardShopGetLineupConnection(SoulCardShopGetLineupConnectionCallBack);
    }

    public bool IsShowSoulPurchaseWindow()
    {
        // Counts as shown only while the close button is visible, so a window opened with flag
        // false reports false.
        return gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseWindow").gameObject.activeSelf && gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseWindow/ButtonClose").gameObject.activeSelf;
    }

    public void HideSoulPurchaseWindow()
    {
        // Destroys the generated buttons and drops the array, so the next lineup starts from an
        // empty list.
        if (buttonSoulCard != null)
        {
            for (int i = 0; i < buttonSoulCard.Length; i++)
            {
                if (buttonSoulCard[i] != null)
                {
                    Destroy(buttonSoulCard[i]);
                    buttonSoulCard[i] = null;
                }
            }
        }
        buttonSoulCard = null;

        gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseWindow").gameObject.SetActive(false);
    }

    public void ButtonActionSoulPurchaseWindowClose()
    {
        criManagerComponent.PlaySE("menu_kettei2");
        HideSoulPurchaseWindow();
    }

    public void ShowSoulPurchaseConfirmation()
    {
        gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseConfirmation").gameObject.SetActive(true);
    }

    public bool IsShowSoulPurchaseConfirmation()
    {
        return gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseConfirmation").gameObject.activeSelf;
    }

    public void HideSoulPurchaseConfirmation()
    {
        gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseConfirmation").gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes the preview clone, then buys the product at selectIndex, the index recorded when the
    /// button was chosen.
    /// </summary>
    public void ButtonActionSoulPurchaseConfirmationYES()
    {
        criManagerComponent.PlaySE("menu_kettei");

        if (selectButtonSoulCard != null)
        {
            Destroy(selectButtonSoulCard);
            selectButtonSoulCard = null;
        }

        HideSoulPurchaseConfirmation();

        StartCoroutine(sceneControllerComponent.StartConnectingScene());
        httpConnectionManagerComponent.SoulCardShopBuyConnection(SoulCardShopBuyConnectionCallBack, gameManagerComponent.soul_card_shop_product_info_uniq_id[selectIndex]);
    }

    /// <summary>
    /// Cancel only removes the preview and hides the confirmation; the lineup window stays open.
    /// </summary>
    public void ButtonActionSoulPurchaseConfirmationNO()
    {
        criManagerComponent.PlaySE("menu_kettei2");

        if (selectButtonSoulCard != null)
        {
            Destroy(selectButtonSoulCard);
            selectButtonSoulCard = null;
        }

        HideSoulPurchaseConfirmation();
    }
    
    public void SoulCardShopGetLineupConnectionCallBack()
    {
    	// On failure the old buttons stay as they were; the overlay is ended either way at the
    	// bottom.
    	if(httpConnectionManagerComponent.IsConnectionSuccess())
    	{
            if (buttonSoulCard != null)
            {
                for (int i = 0; i < buttonSoulCard.Length; i++ )
                {
                    Destroy(buttonSoulCard[i]);
                    buttonSoulCard[i] = null;
                }
            }
            // The lineup size comes from the uniq_id array; the price and amount arrays must be at
            // least as long.
            int buttonCount = gameManagerComponent.soul_card_shop_product_info_uniq_id.Length;
            buttonSoulCard = new GameObject[buttonCount];
            float buttonHieght = 150.0f;
            float buttonOffset = (buttonHieght * buttonCount + (20.0f * (buttonCount - 1)) - buttonHieght) * 0.5f - buttonHieght;
            Transform contentTranceform = gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseWindow/Window/ScrollView/Viewport/Content");
            // Content height for 150-unit buttons with 20-unit gaps: three products give 3*150 +
            // 2*20 = 490.
            contentTranceform.GetComponent<RectTransform>().sizeDelta = new Vector2(0.0f, buttonHieght * buttonCount + (20.0f * (buttonCount - 1)));
            string textString = null;
            for (int i = 0; i < buttonCount; i++)
            {
                //ボタンの表示
                buttonSoulCard[i] = Instantiate(Resources.Load("Prefab/ButtonSoulCard", typeof(GameObject))) as GameObject;
                buttonSoulCard[i].transform.SetParent(contentTranceform);
                // The name must stay "ButtonSoulCard": ReceiveButtonActionEX picks its branch by
                // this string.
                buttonSoulCard[i].name = "ButtonSoulCard";

                textString = "価格：" + gameManagerComponent.soul_card_shop_product_info_price[i] + "PC";
                buttonSoulCard[i].transform.Find("Price").gameObject.GetComponent<Text>().text = textString;
                textString = "ソウルカード" + gameManagerComponent.soul_card_shop_product_info_amount[i] + "枚";
                buttonSoulCard[i].transform.Find("Title").gameObject.GetComponent<Text>().text = textString;
                // The "set" suffix with the count is added only when the amount is not 1.
                textString = "神々のソウルをカード化できるアイテム。\n" + (gameManagerComponent.soul_card_shop_product_info_amount[i] == 1 ? string.Empty : gameManagerComponent.soul_card_shop_product_info_amount[i] + "枚セット。");
                buttonSoulCard[i].transform.Find("Description").gameObject.GetComponent<Text>().text = textString;

                // The index lets a click map back to the product arrays and to this button array.
                buttonSoulCard[i].GetComponent<ScrollViewContentEX>().index = i;
            }
            // Frees the prefab references loaded above once all buttons exist.
            Resources.UnloadUnusedAssets();

        }
        // Reached on success and on failure, ending the overlay from ShowSoulPurchaseWindow.
        StartCoroutine(sceneControllerComponent.EndConnectingScene());
    }

    public void SoulCardShopBuyConnectionCallBack()
    {
        // Runs the same cleanup whether or not the buy succeeded; the player points are refreshed
        // from the response data first.
        gameManagerComponent.UpdatePlayerPoint();

        if (selectButtonSoulCard != null)
        {
            Destroy(selectButtonSoulCard);
            selectButtonSoulCard = null;
        }

        HideSoulPurchaseConfirmation();

        // The coin count is refreshed only when the coin box is visible (window opened with flag
        // true).
        if (gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseWindow/PCWaku").gameObject.activeSelf)
        {
            gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseWindow/PCWaku/Num").GetComponent<Text>().text = gameManagerComponent.coin_info_has_coins.ToString();
        }

        StartCoroutine(sceneControllerComponent.EndConnectingScene());
    }

    public bool IsAgeVerification()
    {
        // Any stored birth year and month counts as verified;
        // BillingSendBirthYearMonthConnectionCallBack sets it on success.
        return gameManagerComponent.birth_year_month != null;
    }

    public void ShowPurchaseWindow(bool flag = true)
    {
        // Purchases are offered only when the server API version passes CheckVersion against
        // "2.0"; otherwise an OK dialog is shown and ClosePurchaseWindowReturnScene runs when it
        // is dismissed.
        if (GameManager.CheckVersion(httpConnectionManagerComponent.GetApplicationAPIVersion(), "2.0"))
        {
            // From here store callbacks run in the foreground: they end the overlay and show error
            // dialogs.
            IsInitPurchaseBackGround = false;
            gameObject.transform.Find("uGUI/SubCanvas/PurchaseWindow").gameObject.SetActive(true);
            gameObject.transform.Find("uGUI/SubCanvas/PurchaseWindow/TapGuard").gameObject.SetActive(flag);
            gameObject.transform.Find("uGUI/SubCanvas/PurchaseWindow/ButtonClose").gameObject.SetActive(flag);
            StartCoroutine(sceneControllerComponent.StartConnectingScene());
            // BillingGetProductInfoConnectionCallBack builds the buttons and, if needed, starts
            // store initialisation.
            httpConnectionManagerComponent.BillingGetProductInfoConnection(BillingGetProductInfoConnectionCallBack);
        }
        else
        {
            OpenGeneralPurposeWindow("確認", "現在、「ピリオドコイン」は\nご購入いただけません。", false, true, false, false, ClosePurchaseWindowReturnScene);
        }
    }

    public bool IsShowPurchaseWindow()
    {
        // Like the soul card window, open only while its close button is visible.
        return gameObject.transform.Find("uGUI/SubCanvas/PurchaseWindow").gameObject.activeSelf && gameObject.transform.Find("uGUI/SubCanvas/PurchaseWindow/ButtonClose").gameObject.activeSelf;
    }

    public void HidePurchaseWindow()
    {
        // Destroys the product buttons and drops the array before hiding the window.
        if (buttonPurchases != null)
        {
            for (int i = 0; i < buttonPurchases.Length; i++)
            {
                if (buttonPurchases[i] != null)
                {
                    Destroy(buttonPurchases[i]);
                    buttonPurchases[i] = null;
                }
            }
        }
        buttonPurchases = null;

        gameObject.transform.Find("uGUI/SubCanvas/PurchaseWindow").gameObject.SetActive(false);
    }

    public void ButtonActionPurchaseWindowClose()
    {
        criManagerComponent.PlaySE("menu_kettei2");
        HidePurchaseWindow();
    }

    public void ShowPCPurchaseConfirmation()
    {
        gameObject.transform.Find("uGUI/SubCanvas/PCPurchaseConfirmation").gameObject.SetActive(true);
    }

    public bool IsShowPCPurchaseConfirmation()
    {
        return gameObject.transform.Find("uGUI/SubCanvas/PCPurchaseConfirmation").gameObject.activeSelf;
    }

    public void HidePCPurchaseConfirmation()
    {
        gameObject.transform.Find("uGUI/SubCanvas/PCPurchaseConfirmation").gameObject.SetActive(false);
    }

    public void ShowAgeVerification()
    {
        gameObject.transform.Find("uGUI/SubCanvas/AgeVerification").gameObject.SetActive(true);
        // Initialize runs each time the form is shown.
        gameObject.transform.Find("uGUI/SubCanvas/AgeVerification").gameObject.GetComponent<AgeVerification>().Initialize();
    }

    public bool IsShowAgeVerification()
    {
        return gameObject.transform.Find("uGUI/SubCanvas/AgeVerification").gameObject.activeSelf;
    }

    public void HideAgeVerification()
    {
        gameObject.transform.Find("uGUI/SubCanvas/AgeVerification").gameObject.SetActive(false);
    }

    public void ButtonActionAgeVerificationClose()
    {
        criManagerComponent.PlaySE("menu_kettei2");
        HideAgeVerification();
    }

    public void ShowAgeConfirmation()
    {
        gameObject.transform.Find("uGUI/SubCanvas/AgeConfirmation").gameObject.SetActive(true);
        // The confirmation shows the indexes collected from the dropdowns.
        gameObject.transform.Find("uGUI/SubCanvas/AgeConfirmation").gameObject.GetComponent<AgeConfirmation>().Initialize(DropdownYearIndex, DropdownMonthIndex);
    }

    public bool IsShowAgeConfirmation()
    {
        return gameObject.transform.Find("uGUI/SubCanvas/AgeConfirmation").gameObject.activeSelf;
    }

    public void HideAgeConfirmation()
    {
        gameObject.transform.Find("uGUI/SubCanvas/AgeConfirmation").gameObject.SetActive(false);
    }

    public void ButtonActionAgeConfirmationClose()
    {
        criManagerComponent.PlaySE("menu_kettei2");
        HideAgeConfirmation();
    }

    public void OnChangeValueDropdownYear()
    {
        criManagerComponent.PlaySE("menu_select");
        // Stores the raw dropdown index; 1960 is added only when the string is built.
        DropdownYearIndex = gameObject.transform.Find("uGUI/SubCanvas/AgeVerification/Window/DropdownYear").gameObject.GetComponent<Dropdown>().value;
    }

    public void OnChangeValueDropdownMonth()
    {
        criManagerComponent.PlaySE("menu_select");
        DropdownMonthIndex = gameObject.transform.Find("uGUI/SubCanvas/AgeVerification/Window/DropdownMonth").gameObject.GetComponent<Dropdown>().value;
    }

    public void ButtonActionRegistration(int value)
    {
        criManagerComponent.PlaySE("menu_kettei");

        // Step 0 shows the confirmation; any other value sends the birth year and month to the
        // server.
        if (value == 0)// 静的実装
        {
            ShowAgeConfirmation();
        }
        else
        {
            StartCoroutine(sceneControllerComponent.StartConnectingScene());
            // Index to date: year index 30 and month index 2 give "1990-03"; month is zero-padded
            // to two digits.
            httpConnectionManagerComponent.BillingSendBirthYearMonthConnection(BillingSendBirthYearMonthConnectionCallBack, ((1960 + DropdownYearIndex) + "-" + (1 + DropdownMonthIndex).ToString("D2")));
        }
    }

    public void ButtonActionAmended()
    {
        criManagerComponent.PlaySE("menu_kettei2");
        HideAgeConfirmation();
    }

    public void ButtonActionShikinKessai()
    {
        criManagerComponent.PlaySE("menu_kettei2");
        OpenWebView(httpConnectionManagerComponent.shikin_url);
    }

    public void ButtonActionTokuteiSyoutorihiki()
    {
        criManagerComponent.PlaySE("menu_kettei2");
        OpenWebView(httpConnectionManagerComponent.tokutei_url);
    }

    public void ButtonActionPCPurchaseConfirmationYES()
    {
        // The server transaction ID is fetched before anything is charged;
        // BillingGetTransIDConnectionCallBack starts the store purchase for selectIndex.
        criManagerComponent.PlaySE("menu_kettei");

        if (selectButtonPurchases != null)
        {
            Destroy(selectButtonPurchases);
            selectButtonPurchases = null;
        }

        HidePCPurchaseConfirmation();

        StartCoroutine(sceneControllerComponent.StartConnectingScene());
        httpConnectionManagerComponent.BillingGetTransIDConnection(BillingGetTransIDConnectionCallBack,gameManagerComponent.billing_product_info_product_id[selectIndex]);
    }

    public void ButtonActionPCPurchaseConfirmationNO()
    {
        criManagerComponent.PlaySE("menu_kettei2");

        if (selectButtonPurchases != null)
        {
            Destroy(selectButtonPurchases);
            selectButtonPurchases = null;
        }

        HidePCPurchaseConfirmation();
    }

    public void BillingSendBirthYearMonthConnectionCallBack()
    {
        if (httpConnectionManagerComponent.IsConnectionSuccess())
        {
            // The same string sent to the server is stored, which marks the player as verified.
            gameManagerComponent.birth_year_month = (1960 + DropdownYearIndex) + "-" + (1 + DropdownMonthIndex).ToString("D2");
        }

        // Both age windows close whatever the result; on failure the next purchase attempt opens
        // verification again.
        HideAgeVerification();
        HideAgeConfirmation();

        StartCoroutine(sceneControllerComponent.EndConnectingScene());
    }

    public void ClosePurchaseWindowReturnScene(string objectName)
    {
        // On the coin shop scene the dialog sends the user back as that scene's back button would;
        // elsewhere only the purchase window closes.
        if (sceneControllerComponent.GetCurrentSceneName() == "ScenePCShop")
        {
            GameObject obj = GameObject.Find("/ScenePCShop");
            if (obj != null)
            {
                SceneObject scene = obj.GetComponent<SceneObject>();
                if (scene != null)
                {
                    scene.ButtonActionBack();
                }
            }
        }
        else
        {
            HidePurchaseWindow();
        }
    }

    public void ShowArenaPointExchangeWindow(bool flag = true)
    {
        gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeWindow").gameObject.SetActive(true);
        gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeWindow/TapGuard").gameObject.SetActive(flag);
        // The arena point balance is shown even when flag hides the other controls.
        gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeWindow/ArenaPointWaku/Num").GetComponent<Text>().text = gameManagerComponent.pvp_arena_point.ToString();
        gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeWindow/ButtonClose").gameObject.SetActive(flag);
        StartCoroutine(sceneControllerComponent.StartConnectingScene());
        // ArenaShopGetLineupConnectionCallBack builds the items and ends the overlay.
        httpConnectionManagerComponent.PvpArenaPointExchangeGetLineupConnection(ArenaShopGetLineupConnectionCallBack);
    }

    public bool IsShowArenaPointExchangeWindow()
    {
        return gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeWindow").gameObject.activeSelf && gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeWindow/ButtonClose").gameObject.activeSelf;
    }

    public void HideArenaPointExchangeWindow()
    {
        if (buttonArenaShopItem != null)
        {
            for (int i = 0; i < buttonArenaShopItem.Length; i++)
            {
                if (buttonArenaShopItem[i] != null)
                {
                    Destroy(buttonArenaShopItem[i]);
                    buttonArenaShopItem[i] = null;
                }
            }
        }
        buttonArenaShopItem = null;

        gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeWindow").gameObject.SetActive(false);
    }

    public void ButtonActionArenaPointExchangeWindowClose()
    {
        criManagerComponent.PlaySE("menu_kettei2");
        HideArenaPointExchangeWindow();
    }

    public void ShowArenaPointExchangeConfirmation()
    {
        gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeConfirmation").gameObject.SetActive(true);
    }

    public bool IsShowArenaPointExchangeConfirmation()
    {
        return gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeConfirmation").gameObject.activeSelf;
    }

    public void HideArenaPointExchangeConfirmation()
    {
        gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeConfirmation").gameObject.SetActive(false);
    }

    public void ButtonActionArenaPointExchangeConfirmationYES()
    {
        criManagerComponent.PlaySE("menu_kettei");

        if (selectButtonArenaShopItem != null)
        {
            Destroy(selectButtonArenaShopItem);
            selectButtonArenaShopItem = null;
        }

        HideArenaPointExchangeConfirmation();

        StartCoroutine(sceneControllerComponent.StartConnectingScene());
        // Buys the lineup entry at selectIndex by its unique ID.
        httpConnectionManagerComponent.PvpArenaPointExchangeBuyConnection(ArenaShopBuyConnectionCallBack, gameManagerComponent.pvp_arena_point_exchange_lineup_info_pvp_arena_point_exchange_lineup_uniq_id[selectIndex]);
    }

    public void ButtonActionArenaPointExchangeConfirmationNO()
    {
        criManagerComponent.PlaySE("menu_kettei2");

        if (selectButtonArenaShopItem != null)
        {
            Destroy(selectButtonArenaShopItem);
            selectButtonArenaShopItem = null;
        }

        HideArenaPointExchangeConfirmation();
    }

    public void ArenaShopGetLineupConnectionCallBack()
    {
        if (httpConnectionManagerComponent.IsConnectionSuccess())
        {
            if (buttonArenaShopItem != null)
            {
                for (int i = 0; i < buttonArenaShopItem.Length; i++)
                {
                    Destroy(buttonArenaShopItem[i]);
                    buttonArenaShopItem[i] = null;
                }
            }
            // Lineup size comes from the unique ID array; ArenaExchangeItem.Initialize reads the
            // rest of each entry by index.
            int buttonCount = gameManagerComponent.pvp_arena_point_exchange_lineup_info_pvp_arena_point_exchange_lineup_uniq_id.Length;
            buttonArenaShopItem = new GameObject[buttonCount];
            float buttonHieght = 150.0f;
            float buttonOffset = (buttonHieght * buttonCount + (20.0f * (buttonCount - 1)) - buttonHieght) * 0.5f - buttonHieght;
            Transform contentTranceform = gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeWindow/Window/ScrollView/Viewport/Content");
            // Height here is 150 per item with no gap term: four items give 600.
            contentTranceform.GetComponent<RectTransform>().sizeDelta = new Vector2(0.0f, buttonHieght * buttonCount);
            string textString = null;
            for (int i = 0; i < buttonCount; i++)
            {
                //ボタンの表示
                buttonArenaShopItem[i] = Instantiate(Resources.Load("Prefab/ButtonArenaExchange", typeof(GameObject))) as GameObject;
                buttonArenaShopItem[i].transform.SetParent(contentTranceform);
                // The name "ButtonArenaExchange" selects the arena branch in
                // ReceiveButtonActionEX.
                buttonArenaShopItem[i].name = "ButtonArenaExchange";

                buttonArenaShopItem[i].GetComponent<ScrollViewContentEX>().index = i;
                buttonArenaShopItem[i].GetComponent<ArenaExchangeItem>().Initialize(i);
            }
            Resources.UnloadUnusedAssets();

        }
        StartCoroutine(sceneControllerComponent.EndConnectingScene());
    }

    public void ArenaShopBuyConnectionCallBack()
    {
        // An exchange can pay out many kinds of asset, so every holding that could change is
        // refreshed before the point balance is redrawn.
        gameManagerComponent.UpdatePlayerPoint();
        gameManagerComponent.UpdateGachaPoint();
        gameManagerComponent.UpdateUnitInfo();
        gameManagerComponent.UpdateSPCardInfo();
        gameManagerComponent.UpdateBoosterInfo();
        gameManagerComponent.UpdateAvatarPartsInfo();
        gameManagerComponent.UpdateItemInfo();
        gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeWindow/ArenaPointWaku/Num").GetComponent<Text>().text = gameManagerComponent.pvp_arena_point.ToString();

        if (selectButtonArenaShopItem != null)
        {
            Destroy(selectButtonArenaShopItem);
            selectButtonArenaShopItem = null;
        }

        // The item at selectIndex gets Buy; this needs the lineup buttons from
        // ArenaShopGetLineupConnectionCallBack to still exist.
        buttonArenaShopItem[selectIndex].GetComponent<ArenaExchangeItem>().Buy();

        HideSoulPurchaseConfirmation();

        if (gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseWindow/PCWaku").gameObject.activeSelf)
        {
            gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseWindow/PCWaku/Num").GetComponent<Text>().text = gameManagerComponent.coin_info_has_coins.ToString();
        }

        StartCoroutine(sceneControllerComponent.EndConnectingScene());
    }

    /// <summary>
    /// Opens a message window in the next ring slot and returns that slot index, which callers can
    /// pass to CloseGeneralPurposeWindow or IsOpenGeneralPurposeWindow.
    /// </summary>
    public int OpenGeneralPurposeWindow(string title, string message, bool isUseRetry, bool isUseOk, bool isUseYesNo, bool isUseReview, GeneralPurposeWindowCallBack callBack = null)
    {
        int index = generalPurposeWindowIndex;
        // With ten slots the index wraps: the eleventh window opened reuses slot 0.
        generalPurposeWindowIndex = (generalPurposeWindowIndex + 1) % generalPurposeWindowObjects.Length;

        // A window still open in a reused slot is destroyed without its callback being run.
        if (generalPurposeWindowObjects[index] != null)
        {
            Destroy(generalPurposeWindowObjects[index]);
            generalPurposeWindowObjects[index] = null;
        }

        // Stored before any button is set up so that a click always finds the callback for its own
        // slot.
        generalPurposeWindowCallBackList[index] = callBack;
        generalPurposeWindowObjects[index] = Instantiate(Resources.Load("Prefab/GeneralPurposeWindow", typeof(GameObject))) as GameObject;
        generalPurposeWindowObjects[index].transform.Find("Window/Title").gameObject.GetComponent<Text>().text = title;
        generalPurposeWindowObjects[index].transform.Find("Window/Message").gameObject.GetComponent<Text>().text = message;
        if (isUseRetry)
        {
            GameObject obj = generalPurposeWindowObjects[index].transform.Find("Window/ButtonGeneralPurposeWindowRetry").gameObject;
            obj.SetActive(true);
            // Each enabled button carries the slot index, which ReceiveButtonActionEX uses to
            // destroy the window and run its callback.
            obj.GetComponent<ScrollViewContentEX>().index = index;
        }
        if (isUseOk)
        {
            GameObject obj = generalPurposeWindowObjects[index].transform.Find("Window/ButtonGeneralPurposeWindowOK").gameObject;
            obj.SetActive(true);
            obj.GetComponent<ScrollViewContentEX>().index = index;
        }
        if (isUseYesNo)
        {
            GameObject obj;
            obj = generalPurposeWindowObjects[index].transform.Find("Window/ButtonGeneralPurposeWindowYES").gameObject;
            obj.SetActive(true);
            obj.GetComponent<ScrollViewContentEX>().index = index;
            obj = generalPurposeWindowObjects[index].transform.Find("Window/ButtonGeneralPurposeWindowNO").gameObject;
            obj.SetActive(true);
            obj.GetComponent<ScrollViewContentEX>().index = index;
        }
        if (isUseReview)
        {
            GameObject obj;
            obj = generalPurposeWindowObjects[index].transform.Find("Window/ButtonGeneralPurposeWindowReviewYES").gameObject;
            obj.SetActive(true);
            obj.GetComponent<ScrollViewContentEX>().index = index;
            obj = generalPurposeWindowObjects[index].transform.Find("Window/ButtonGeneralPurposeWindowReviewNO").gameObject;
            obj.SetActive(true);
            obj.GetComponent<ScrollViewContentEX>().index = index;
        }
        // While the loading scene is active the window goes under its canvas, so it is not hidden
        // behind the loading screen.
        if (sceneControllerComponent.IsSceneLoadingActive())
        {
            generalPurposeWindowObjects[index].transform.SetParent(GameObject.Find("/SceneLoading/uGUI/SubCanvas").transform);
        }
        else
        {
            generalPurposeWindowObjects[index].transform.SetParent(gameObject.transform.Find("uGUI/SubCanvas"));
        }
        // Centered and sized relative to the new parent after reparenting.
        generalPurposeWindowObjects[index].GetComponent<RectTransform>().localPosition = Vector3.zero;
        generalPurposeWindowObjects[index].GetComponent<RectTransform>().sizeDelta = Vector2.zero;

        return index;
    }

    public void CloseGeneralPurposeWindow(int index)
    {
        // Closes one slot directly; its callback is not run.
        if (generalPurposeWindowObjects[index] != null)
        {
            Destroy(generalPurposeWindowObjects[index]);
            generalPurposeWindowObjects[index] = null;
        }
    }

    /// <summary>
    /// Acts like pressing NO: the walk starts at the slot the next open would use and steps
    /// backward, stopping at the first occupied slot.
    /// </summary>
    public void CloseGeneralPurposeWindow()
    {
        int index = generalPurposeWindowIndex;
        for (int i = 0; i < generalPurposeWindowObjects.Length; i++)
        {
            if (generalPurposeWindowObjects[index] != null)
            {
                GameObject obj = generalPurposeWindowObjects[index].transform.Find("Window/ButtonGeneralPurposeWindowNO").gameObject;
                // Only a window with an active NO button is closed, through its normal button path
                // so the callback runs; a window without one stops the search and stays open.
                if (obj.activeSelf)
                {
                    obj.GetComponent<ScrollViewContentEX>().ButtonAction();
                }
                break;
            }
            // Steps back one slot with wraparound: from 0 it moves to 9.
            index = (index + generalPurposeWindowObjects.Length - 1) % generalPurposeWindowObjects.Length;
        }
    }

    public void CloseAllGeneralPurposeWindow()
    {
        // Every slot is destroyed and cleared, and no callbacks are run.
        for (int i = 0; i < generalPurposeWindowObjects.Length; i++)
        {
            if (generalPurposeWindowObjects[i] != null)
            {
                Destroy(generalPurposeWindowObjects[i]);
                generalPurposeWindowObjects[i] = null;
            }
        }
    }

    public bool IsOpenGeneralPurposeWindow()
    {
        bool open = false;

        for (int i = 0; i < generalPurposeWindowObjects.Length; i++)
        {
            if (generalPurposeWindowObjects[i] != null)
            {
                open = true;
                break;
            }
        }

        return open;
    }

    public bool IsOpenGeneralPurposeWindow(int index)
    {
        return generalPurposeWindowObjects[index] != null;
    }

    public void BillingGetProductInfoConnectionCallBack()
    {
        // On failure the old buttons stay; the overlay is ended at the bottom.
        if (httpConnectionManagerComponent.IsConnectionSuccess())
        {
            if (buttonPurchases != null)
            {
                for (int i = 0; i < buttonPurchases.Length; i++)
                {
                    Destroy(buttonPurchases[i]);
                    buttonPurchases[i] = null;
                }
            }
            // Lineup size comes from the product ID array; price, paid and free coin arrays are
            // read at the same index.
            int buttonCount = gameManagerComponent.billing_product_info_product_id.Length;
            buttonPurchases = new GameObject[buttonCount];
            float buttonHieght = 150.0f;
            float buttonOffset = (buttonHieght * buttonCount - buttonHieght) * 0.5f - buttonHieght;
            Transform contentTranceform = gameObject.transform.Find("uGUI/SubCanvas/PurchaseWindow/Window/ScrollView/Viewport/Content");
            contentTranceform.GetComponent<RectTransform>().sizeDelta = new Vector2(0.0f, buttonHieght * buttonCount);
            string textString = null;
            for (int i = 0; i < buttonCount; i++ )
            {
                //ボタンの表示
                buttonPurchases[i] = Instantiate(Resources.Load("Prefab/ButtonPurchase", typeof(GameObject))) as GameObject;
                buttonPurchases[i].transform.SetParent(contentTranceform);
                buttonPurchases[i].name = "ButtonPurchase";
                textString = "価格：" + gameManagerComponent.billing_product_info_price[i] + "円";
                buttonPurchases[i].transform.Find("Price").gameObject.GetComponent<Text>().text = textString;
                // The total shown is paid plus free coins: 100 paid plus 10 free shows 110.
                textString = "ピリオドコイン(PC)：" + (gameManagerComponent.billing_product_info_paid_coins[i] + gameManagerComponent.billing_product_info_free_coins[i]) + "個";
                buttonPurchases[i].transform.Find("AllPC").gameObject.GetComponent<Text>().text = textString;
                textString = "ピリオドコイン(PC)：" + gameManagerComponent.billing_product_info_paid_coins[i] + "個";
                buttonPurchases[i].transform.Find("PaiedPC").gameObject.GetComponent<Text>().text = textString;
                // The bonus line is left empty when a product has no free coins.
                textString = (gameManagerComponent.billing_product_info_free_coins[i] == 0) ? string.Empty : "おまけ：" + gameManagerComponent.billing_product_info_free_coins[i] + "個";
                buttonPurchases[i].transform.Find("FreePC").gameObject.GetComponent<Text>().text = textString;
                buttonPurchases[i].GetComponent<ScrollViewContentEX>().index = i;
            }
            Resources.UnloadUnusedAssets();

            // The first lineup also sets up the store with these product IDs. The early return
            // leaves the overlay running; OnInitialized or OnInitializeFailed end it, since
            // ShowPurchaseWindow cleared IsInitPurchaseBackGround.
            if (!isPurchaseStoreInitialized)
            {
                PurchaseStoreInitialize(gameManagerComponent.billing_product_info_product_id);
                return;
            }
        }
        StartCoroutine(sceneControllerComponent.EndConnectingScene());
    }

    public void BillingGetTransIDConnectionCallBack()
    {
        if (httpConnectionManagerComponent.IsConnectionSuccess())
        {
            // A product already waiting in the queue is deposited with the new transaction ID
            // rather than starting a new store purchase.
            if (0 < productList.Count)
            {
                billingDepositConnection();
            }
            else
            {
                // Otherwise the store purchase starts; ProcessPurchase or OnPurchaseFailed follow.
                PurchaseCurrency(selectIndex);
            }
        }
        else
        {
            // A failed request clears the transaction ID so the next attempt fetches a fresh one.
            gameManagerComponent.billing_trans_id = null;
            StartCoroutine(sceneControllerComponent.EndConnectingScene());
		}
    }

    /// <summary>
    /// Single entry point for scroll-list and dialog buttons, dispatched on the button's GameObject
    /// name with the index it carries.
    /// </summary>
    public void ReceiveButtonActionEX(string objectName, int index)
    {
        if (objectName == "ButtonPurchase")
        {
            criManagerComponent.PlaySE("menu_select");

            if (IsAgeVerification())
            {
                // Holdings plus the product's paid and free coins must each stay within
                // HttpConnectionManager's caps, or the purchase is refused with an OK dialog.
                if (gameManagerComponent.coin_info_has_paid_coins + gameManagerComponent.billing_product_info_paid_coins[index] > HttpConnectionManager.MAX_VALUE_PAID_COIN || gameManagerComponent.coin_info_has_free_coins + gameManagerComponent.billing_product_info_free_coins[index] > HttpConnectionManager.MAX_VALUE_FREE_COIN)
                {
                    OpenGeneralPurposeWindow("確認", "所持上限を超えるため、購入できません。", false, true, false, false, null);
                }
                else
                {
                    selectIndex = index;
                    ShowPCPurchaseConfirmation();
                    // The chosen button is cloned into the confirmation window as a disabled
                    // preview sized to the content area.
                    selectButtonPurchases = Instantiate(buttonPurchases[index]);
                    selectButtonPurchases.GetComponent<Button>().interactable = false;
                    selectButtonPurchases.transform.SetParent(gameObject.transform.Find("uGUI/SubCanvas/PCPurchaseConfirmation/Window/Content"));
                    selectButtonPurchases.transform.localPosition = Vector3.zero;
                    Vector2 size = gameObject.transform.Find("uGUI/SubCanvas/PCPurchaseConfirmation/Window/Content").GetComponent<RectTransform>().sizeDelta;
                    selectButtonPurchases.GetComponent<RectTransform>().sizeDelta = size;
                }
            }
            else
            {
                // Without a stored birth year and month the age form is shown instead of the
                // confirmation.
                ShowAgeVerification();
            }
        }
        else if (objectName == "ButtonSoulCard")
        {
            criManagerComponent.PlaySE("menu_select");

            // Soul cards are priced in coins and compared with the total holding.
            if (gameManagerComponent.soul_card_shop_product_info_price[index] <= gameManagerComponent.coin_info_has_coins)
            {
                // Paid soul cards are capped at 999: 990 held plus a 10-card set is refused.
                if (gameManagerComponent.SoulCardInfoPaidSoulCards + gameManagerComponent.soul_card_shop_product_info_amount[index] > 999)
                {
                    OpenGeneralPurposeWindow("確認", "所持上限を超えるため、購入できません。", false, true, false, false, null);
                }
                else
                {
                    selectIndex = index;
                    ShowSoulPurchaseConfirmation();
                    selectButtonSoulCard = Instantiate(buttonSoulCard[index]);
                    selectButtonSoulCard.GetComponent<Button>().interactable = false;
                    selectButtonSoulCard.transform.SetParent(gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseConfirmation/Window/Content"));
                    selectButtonSoulCard.transform.localPosition = Vector3.zero;
                    Vector2 size = gameObject.transform.Find("uGUI/SubCanvas/SoulPurchaseConfirmation/Window/Content").GetComponent<RectTransform>().sizeDelta;
                    selectButtonSoulCard.GetComponent<RectTransform>().sizeDelta = size;
                }
            }
            else
            {
                // Too few coins asks YES or NO; InsufficientFundsInfoWindowCallBack opens the coin
                // purchase window on YES.
                OpenGeneralPurposeWindow("確認", "ピリオドコイン(PC)が不足しています。\nピリオドコイン(PC)を購入しますか？", false, false, true, false, InsufficientFundsInfoWindowCallBack);
            }
        }
        else if (objectName == "ButtonArenaExchange")
        {
            criManagerComponent.PlaySE("menu_select");

            if (gameManagerComponent.pvp_arena_point_exchange_lineup_info_price[index] <= gameManagerComponent.pvp_arena_point)
            {
                // Caps apply only to item rewards: paid soul cards at 999 and enhancement points
                // at 999999999; other asset kinds are not checked.
                if ((gameManagerComponent.pvp_arena_point_exchange_lineup_info_asset_type[index] == (int)ConstantManager.MpAssetType.ITEM && gameManagerComponent.pvp_arena_point_exchange_lineup_info_asset_id[index] == (int)PlayerPointType.SOUL_CARD_PAID && gameManagerComponent.SoulCardInfoPaidSoulCards + gameManagerComponent.pvp_arena_point_exchange_lineup_info_amount[index] > 999)
                    || (gameManagerComponent.pvp_arena_point_exchange_lineup_info_asset_type[index] == (int)ConstantManager.MpAssetType.ITEM && gameManagerComponent.pvp_arena_point_exchange_lineup_info_asset_id[index] == (int)PlayerPointType.ENHANCE && gameManagerComponent.GetKyoukaPoint() + gameManagerComponent.pvp_arena_point_exchange_lineup_info_amount[index] > 999999999))
                {
                    OpenGeneralPurposeWindow("確認", "所持上限を超えるため、購入できません。", false, true, false, false, null);
                }
                else
                {
                    selectIndex = index;
                    ShowArenaPointExchangeConfirmation();
                    selectButtonArenaShopItem = Instantiate(buttonArenaShopItem[index]);
                    selectButtonArenaShopItem.GetComponent<Button>().interactable = false;
                    selectButtonArenaShopItem.transform.SetParent(gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeConfirmation/Window/Content"));
                    selectButtonArenaShopItem.transform.localPosition = Vector3.zero;
                    Vector2 size = gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeConfirmation/Window/Content").GetComponent<RectTransform>().sizeDelta;
                    selectButtonArenaShopItem.GetComponent<RectTransform>().sizeDelta = size;
                    // The confirmation message reuses the title text from the cloned item.
                    gameObject.transform.Find("uGUI/SubCanvas/ArenaPointExchangeConfirmation/Window/Message").GetComponent<Text>().text = selectButtonArenaShopItem.transform.Find("Title").GetComponent<Text>().text + "を購入します。\nよろしいですか？";
                }
            }
            else
            {
                OpenGeneralPurposeWindow("確認", "アリーナポイントが不足しています。\nフリーマッチングデュエルで遊んで、\nアリーナポイントを獲得しましょう。", false, true, false, false, null);
            }
        }
        else if (objectName == "ButtonGeneralPurposeWindowRetry" || 
			objectName == "ButtonGeneralPurposeWindowOK" || 
			objectName == "ButtonGeneralPurposeWindowYES" || 
			objectName == "ButtonGeneralPurposeWindowNO" ||
		    objectName == "ButtonGeneralPurposeWindowReviewYES" ||
		    objectName == "ButtonGeneralPurposeWindowReviewNO")
        {
            criManagerComponent.PlaySE("menu_kettei2");

            // The window is destroyed before its callback runs, so the callback can open a new
            // window safely.
            Destroy(generalPurposeWindowObjects[index]);
            generalPurposeWindowObjects[index] = null;
            if (generalPurposeWindowCallBackList[index] != null)
            {
                // The callback gets the pressed button's name, letting it tell YES, NO, OK, Retry
                // and the review buttons apart.
                generalPurposeWindowCallBackList[index](objectName);
            }
        }
    }

    public void InsufficientFundsInfoWindowCallBack(string objectName)
    {
        // Only YES opens the coin purchase window; NO simply closes the dialog.
        if (objectName == "ButtonGeneralPurposeWindowYES")
        {
            ShowPurchaseWindow();
        }
    }

    public void PurchaseStoreInitialize(string[] productID)
    {
        // Only one initialisation is run at a time, and none once the store is ready.
        if (!isPurchaseStoreInitializeStarted && !isPurchaseStoreInitialized)
        {
            isPurchaseStoreInitializeStarted = true;
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            // Sets the Google Play public key from a constant string.
            builder.Configure<IGooglePlayConfiguration>().SetPublicKey("GOOGLE_PLAY_PUBLIC_KEY");
            for (int i = 0; i < productID.Length; i++)
            {
                // Every product is registered as consumable, so the same coin pack can be bought
                // again.
                builder.AddProduct(productID[i], ProductType.Consumable);
            }
            // Asynchronous; the result arrives through OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }
    }

    public bool IsPurchaseStoreInitialized()
    {
        return isPurchaseStoreInitialized;
    }

    //動的実装
    public bool PurchaseCurrency(int index)
    {
        // Maps a lineup index to its product ID; false when the store is not ready, no lineup
        // exists or the index is out of range.
        bool ret = false;
        if (iStoreControllerComponent != null)
        {
            if (gameManagerComponent.billing_product_info_product_id != null)
            {
                if (0 <= index && index < gameManagerComponent.billing_product_info_product_id.Length)
                {
                    ret = PurchaseCurrency(gameManagerComponent.billing_product_info_product_id[index]);
                }
            }
        }
        return ret;
    }

    // 静的実装
    public bool PurchaseCurrency(string productID)
    {
        // False when the store is not ready or the ID is unknown or cannot be bought right now.
        bool ret = false;
        if (iStoreControllerComponent != null)
        {
            Product product = iStoreControllerComponent.products.WithID(productID);
            if (product != null && product.availableToPurchase)
            {
                // Starts the platform purchase flow, which ends in ProcessPurchase or
                // OnPurchaseFailed.
                iStoreControllerComponent.InitiatePurchase(product);
                ret = true;
             }
        }
        return ret;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // In foreground mode the overlay left running by BillingGetProductInfoConnectionCallBack
        // is ended at once.
        if (IsInitPurchaseBackGround == false)
        {
            sceneControllerComponent.EndConnectingSceneNow();
        }
        iStoreControllerComponent = controller;
        iExtensionProviderComponent = extensions;
        // The started flag is cleared together with setting the ready flag, so
        // PurchaseStoreInitialize will not run again.
        isPurchaseStoreInitialized = true;
        isPurchaseStoreInitializeStarted = false;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Clearing the started flag allows a later PurchaseStoreInitialize attempt.
        isPurchaseStoreInitializeStarted = false;
        if (IsInitPurchaseBackGround == false)
        {
            sceneControllerComponent.EndConnectingSceneNow();
            // In foreground mode the user is told and, on dismissal, sent back to the shop menu.
            OpenGeneralPurposeWindow("エラー", "ショップの初期化に失敗しました。\nストアへログインしているか確認してください。\nボタンを押すと前の画面へ戻ります。", false, true, false, false, OnInitializeFailedInfoCallBack);
        }
    }

    public void OnInitializeFailedInfoCallBack(string objectName)
    {
        // Any dismissal button leads to the shop menu scene.
        if (sceneControllerComponent != null)
        {
            sceneControllerComponent.SetNextSceneName("SceneShopMenu");
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The product is queued and the deposit starts. Returning Pending keeps the purchase
        // unfinished in the store until ConfirmPendingPurchase runs after the server accepts it.
        productList.Add(args.purchasedProduct);
        billingDepositConnection();

        return PurchaseProcessingResult.Pending;
    }

    private void billingDepositConnection()
    {
        // A deposit needs a server transaction ID: without one it is fetched first for the head
        // product, and BillingGetTransIDConnectionCallBack calls back here because the queue is
        // not empty.
        if (gameManagerComponent.billing_trans_id == null)
        {
            if (IsInitPurchaseBackGround == false)
            {
                // The overlay is shown only in foreground mode, so deposits of purchases delivered
                // at store setup stay silent.
                StartCoroutine(sceneControllerComponent.StartConnectingScene());
            }
            httpConnectionManagerComponent.BillingGetTransIDConnection(BillingGetTransIDConnectionCallBack, productList[0].definition.id);
        }
        else
        {
            // Unpacks the store receipt: its Payload string is itself JSON holding the Google Play
            // purchase "json" string and its "signature".
            var receipt = MiniJSON.Json.Deserialize(productList[0].receipt) as Dictionary<string, object>;
            var wrapper = MiniJSON.Json.Deserialize((string)receipt["Payload"]) as Dictionary<string, object>;
            var payloadDict = MiniJSON.Json.Deserialize((string)wrapper["json"]) as Dictionary<string, object>;

            // The purchase JSON string is encoded as UTF-8 and Base64 and sent with the
            // transaction ID and signature.
            string payloadBase64 = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes((string)wrapper["json"]));
            httpConnectionManagerComponent.BillingDepositAndroidConnection(BillingDepositConnectionCallBack, gameManagerComponent.billing_trans_id, payloadBase64, (string)wrapper["signature"]);
        }
    }

    public void BillingDepositConnectionCallBack()
    {
        // The transaction ID is cleared first, so the next queued product fetches its own.
        gameManagerComponent.billing_trans_id = null;

        if (httpConnectionManagerComponent.IsConnectionSuccess())
        {
            // Accepted: the store purchase is confirmed, the head removed, and the next queued
            // product, if any, is deposited in turn.
            iStoreControllerComponent.ConfirmPendingPurchase(productList[0]);
            productList.RemoveAt(0);
            if (0 < productList.Count)
            {
                billingDepositConnection();
            }
            else if (IsInitPurchaseBackGround == false)
            {
                StartCoroutine(sceneControllerComponent.EndConnectingScene());
            }
        }
        else if (httpConnectionManagerComponent.GetResultCode() == 10027)
        {
            // Result code 10027 is handled the same way as success: the purchase is confirmed and
            // removed from the queue.
            iStoreControllerComponent.ConfirmPendingPurchase(productList[0]);
            productList.RemoveAt(0);
            if (0 < productList.Count)
            {
                billingDepositConnection();
            }
            else if (IsInitPurchaseBackGround == false)
            {
                StartCoroutine(sceneControllerComponent.EndConnectingScene());
            }
        }
        else
        {
            // Any other failure leaves the product at the head of the queue, still pending in the
            // store, so the next deposit attempt retries it.
            if (IsInitPurchaseBackGround == false)
            {
                StartCoroutine(sceneControllerComponent.EndConnectingScene());
            }
        }
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Failures are reported only in foreground mode, and not when the user cancelled.
        if (IsInitPurchaseBackGround == false)
        {
            sceneControllerComponent.EndConnectingSceneNow();
            if (failureReason != PurchaseFailureReason.UserCancelled)
            {
                OpenGeneralPurposeWindow("確認", "購入が行えませんでした。", false, true, false, false, null);
            }
        }
    }

    /// <summary>
    /// デッキ情報の表示/非表示判定
    /// </summary>
	private void dispDeckInfo(){
		// The battle scene object is looked up by name; the duel option window is meant to be
		// opened while it exists.
		SceneBattle ss = this.transform.Find("/SceneBattle").GetComponent<SceneBattle>();
		ss.dispDeckInfo();
	}

    /// <summary>
    /// カード詳細表示処理を通信に流すために、インターセプトする。
    /// </summary>
    /// <param name="card_index"></param>
    public void OnClick_dispCardInfo(int card_index)
    {
        // The battle scene handles the card detail; its return value says whether the detail view
        // was opened.
        SceneBattle ss = this.transform.Find("/SceneBattle").GetComponent<SceneBattle>();

        //　カード詳細を開いた場合
        if (ss.OnClick_dispCardInfo(card_index) )
        {

            //　ミッションと、　ノート選択窓を閉じる
            if (duelOptionMode == 0)
            {
                // In mode 0 the mission, speed and navigation panels are hidden while a card
                // detail is shown.
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/MissionInfo").gameObject.SetActive(false);
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed").gameObject.SetActive(false);
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelNavi").gameObject.SetActive(false);
            }
        }
        else
        {
            //　ミッションと、　ノート選択窓を開けら
            if (duelOptionMode == 0)
            {
                // Closing the detail restores the panels as OpenDuelOptionEx showed them: missions
                // only in story battles, speed and navigation always in mode 0.
                if (gameManagerComponent.BattleKind == (int)ConstantManager.BattleKind.STORY)
                {
                    gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/MissionInfo").gameObject.SetActive(true);
                }
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelSpeed").gameObject.SetActive(true);
                gameObject.transform.Find("uGUI/SubCanvas/DuelOption/Window/DuelNavi").gameObject.SetActive(true);
            }
        }
    }
}
