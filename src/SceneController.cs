using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// game scene controller
/// </summary>
public class SceneController : Singleton<SceneController> {

    /// <summary>
    /// Whether to initialized
    /// </summary>
    private bool isInitialized = false;

    /// <summary>
    /// Whether creation is under way
    /// </summary>
    private bool isSceneChange = false;

    /// <summary>
    /// Scene change asynchronous interim
    /// </summary>
    private AsyncOperation sceneChangeProgress = null;

    /// <summary>
    /// Old scene name
    /// </summary>
    private string oldSceneName = null;

    /// <summary>
    /// Current scene name
    /// </summary>
    private string currentSceneName = null;

    /// <summary>
    /// Reserved Scene Name
    /// </summary>
    private string reservedNextSceneName = null;

    /// <summary>
    /// Next scene name
    /// </summary>
    private string nextSceneName = null;

    /// <summary>
    /// Initial scene name
    /// </summary>
    private string initSceneName = "SceneLogo";

    /// <summary>
    /// Scene name of the loading
    /// </summary>
    public string LoadSceneName = "SceneLoading";

    /// <summary>
    /// Scene game object of loading
    /// </summary>
    private GameObject sceneLoadingObject = null;

    /// <summary>
    /// HTTP connection manager Component
    /// </summary>
    private HttpConnectionManager httpConnectionManagerComponent = null;

    /// <summary>
    /// game manager Component
    /// </summary>
    private GameManager gameManagerComponent = null;

    /// <summary>
    /// Resource Download Manager Component 
    /// </summary>
    private ResourceDownloadManager resourceDownloadManagerComponent = null;

    /// <summary>
    /// main frame Component
    /// </summary>
    private MainFrame mainFrameComponent = null;

    /// <summary>
    /// Connecting
    /// </summary>
    private bool isConnecting = false;

    /// <summary>
    /// Is the back button pressed?
    /// </summary>
    private bool isPushBackButton = false;

    /// <summary>
    /// Is the back button released?
    /// </summary>
    private bool isReleaseBackButton = true;

    /// <summary>
    /// Is the back button ?
    /// </summary>
    private bool isBackButton = false;

    /// <summary>
    /// Constructor
    /// </summary>
    protected SceneController() {

    }

    /// <summary>
    /// Start
    /// </summary>
    public void Start() {

    }

    /// <summary>
    /// initialization
    /// </summary>
    public void Initialize() {

        // Runs its body once. Update keeps calling it until isInitialized is set, so component
        // references are cached a single time.
        if (!isInitialized) {

            //HTTP connection manager Component acquisition  
            httpConnectionManagerComponent = HttpConnectionManager.Instance;

            //GameManagerComponent GameManagerComponentGet
            gameManagerComponent = GameManager.Instance;

            //Resource Download Manager Component  ResourceDownloadManagerComponent Get
            resourceDownloadManagerComponent = ResourceDownloadManager.Instance;

            //MainFrameComponentGet
            GameObject obj = GameObject.Find("/MainFrame");
            // Assumes a root object named "MainFrame" exists. Without it, Find returns null and
            // this line throws before isInitialized is set, so initialization is retried every
            // frame.
            mainFrameComponent = obj.GetComponent<MainFrame>();

            //Get scene of the loading
            sceneLoadingObject = GameObject.Find("/" + LoadSceneName);
            // If the loading scene is not yet present, the app is at cold start and begins from
            // initSceneName. If it is present, no initial scene is reserved.
            if (sceneLoadingObject == null) {

                //Start at the initial scene
                SetNextSceneName(initSceneName);
            }

            // Set only after every lookup above has succeeded. An exception above leaves the flag
            // false and causes a retry on the next frame.
            isInitialized = true;
        }
    }

    /// <summary>
    /// Update
    /// </summary>
    public void Update() {

        //initialization
        if (!isInitialized) {

            // Returning right after initializing postpones the reserved initial scene change by
            // one frame.
            Initialize();

            return;
        }

        //Is a scene being created?
        if (!isSceneChange && reservedNextSceneName != null) {

            //Scene Creation
            ChangeScene(reservedNextSceneName);
            // Clears the reservation right after starting, so the same scene is not started again
            // next frame.
            SetNextSceneName(null);

        } else if (isReleaseBackButton && Input.GetKey(KeyCode.Escape)) {

            //Back button pressed
            isPushBackButton = true;
            isReleaseBackButton = false;

            //Back button flag on
            isBackButton = true;

        } else if (isPushBackButton && !Input.GetKey(KeyCode.Escape)) {

            // Re-arms press detection before acting, so the next press is seen even if the action
            // below starts a scene change.
            isReleaseBackButton = true;
            isPushBackButton = false;

            // Only the first open overlay, in this priority order, is closed per release. If none
            // is open, the back action goes to the current scene's SceneObject. Reordering changes
            // which window the back key dismisses first.
            if (mainFrameComponent.IsOpenGeneralPurposeWindow()) {

                mainFrameComponent.CloseGeneralPurposeWindow();

            } else if (mainFrameComponent.IsOpenWebView()) {

                mainFrameComponent.CloseWebView();

            } else if (mainFrameComponent.IsOpenOption()) {

                mainFrameComponent.CloseOption();

            } else if (mainFrameComponent.IsOpenMenu()) {

                mainFrameComponent.ButtonActionMenu(false);

            } else if (mainFrameComponent.IsOpenPCInfo()) {

                mainFrameComponent.ClosePCInfo();

            }else if( mainFrameComponent.IsShowAgeConfirmation() ) {
				
				mainFrameComponent.ButtonActionAmended();
				
			}else if( mainFrameComponent.IsShowAgeVerification() ) {
				
				mainFrameComponent.ButtonActionAgeVerificationClose();
				
			}else if( mainFrameComponent.IsShowPCPurchaseConfirmation() ) {
				
				mainFrameComponent.ButtonActionPCPurchaseConfirmationNO();
				
			}else if( mainFrameComponent.IsShowPurchaseWindow() ) {
				
				mainFrameComponent.ButtonActionPurchaseWindowClose();
				
			}else if( mainFrameComponent.IsShowSoulPurchaseConfirmation() ) {

                mainFrameComponent.ButtonActionSoulPurchaseConfirmationNO();
				
			}else if( mainFrameComponent.IsShowSoulPurchaseWindow() ) {

                mainFrameComponent.ButtonActionSoulPurchaseWindowClose();
				
			}else if( mainFrameComponent.IsShowArenaPointExchangeConfirmation() ) {

                mainFrameComponent.ButtonActionArenaPointExchangeConfirmationNO();
				
			}else if( mainFrameComponent.IsShowArenaPointExchangeWindow() ) {

                mainFrameComponent.ButtonActionArenaPointExchangeWindowClose();
				
			} else if (currentSceneName != null) {

                //Scene Object Acquisition
                GameObject sceneObjectObj = GameObject.Find("/" + currentSceneName);
                // The scene root may be missing during a transition. In that case the back press
                // does nothing.
                if (sceneObjectObj != null) {

                    //Get scene object
                    SceneObject sceneObjectComponent = sceneObjectObj.GetComponent<SceneObject>();
                    if (sceneObjectComponent != null) {

                        sceneObjectComponent.ButtonActionBack();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Set the name of the destination scene
    /// </summary>
    public void SetNextSceneName(string sceneName) {

        reservedNextSceneName = sceneName;
    }

    /// <summary>
    /// Change scene
    /// </summary>
    public void ChangeScene(string sceneName) {

        // Starts the transition as a coroutine on this object. Each step below yields, so network
        // waits and fades never block the frame.
        StartCoroutine(changeScene(sceneName));
    }

    /// <summary>
    /// Change scene
    /// </summary>
    IEnumerator changeScene(string sceneName) {

        //Result code
        int resultCode = 0;

        // Re-entry guard. Update only hands out a reserved name while isSceneChange is false, but
        // direct ChangeScene calls also pass through here. While a change is running, such a call
        // ends silently and the request is lost rather than queued.
        if (!isSceneChange) {

            // Asking for the scene that is already current does nothing. Both flags stay
            // untouched, so no transition state leaks.
            if (currentSceneName == null || currentSceneName != sceneName) {

                // A second guard next to isSceneChange: a transition only starts when no async
                // load is still pending.
                if (sceneChangeProgress == null) {

                    //Is a scene in the process of changing?
                    isSceneChange = true;

                    //Backup scene names
                    nextSceneName = sceneName;
                    oldSceneName = currentSceneName;

                    // The loading overlay is skipped when going to the initial logo scene and when
                    // the name is null or empty. In those cases the old scene is swapped with no
                    // cover shown.
                    if (nextSceneName != null && 0 < nextSceneName.Length && nextSceneName != initSceneName) {

                        // Loading the overlay scene synchronously takes effect on the next frame.
                        // The 10 ms wait lets its root object exist before Find looks it up.
                        if (sceneLoadingObject == null) {

                            //Scene of the loading Generate
                            SceneManager.LoadScene(LoadSceneName, LoadSceneMode.Additive);
                            yield return new WaitForSeconds(0.01f);

                            sceneLoadingObject = GameObject.Find("/" + LoadSceneName);
                        }

                        if (sceneLoadingObject != null) {

                            //Activity
                            sceneLoadingObject.SetActive(true);
                            SceneLoading sceneLoadingComponent = sceneLoadingObject.GetComponent<SceneLoading>();

                            //Enable Scene
                            sceneLoadingComponent.SceneEnable();

                            // The cover-up effect depends on the (old, next) pair. The matching
                            // reveal near the end of this coroutine uses the same pair conditions,
                            // so each branch here must stay in step with its counterpart there.
                            if (oldSceneName == "SceneTitle" && nextSceneName == "SceneMyPage") {

                                //Start effect of full screen connecting
                                sceneLoadingComponent.FullScreenConnectingStart();

                                // do/while runs at least one 10 ms tick before IsFadeIn is first
                                // checked, giving the effect a frame to begin.
                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (sceneLoadingComponent.IsFadeIn());

                            } else if (nextSceneName == "SceneTitle") {

                                //Perform the same production at the start of the game
                                sceneLoadingComponent.FadeInTypeB();

                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (sceneLoadingComponent.IsFadeIn());

                            } else if (nextSceneName == "SceneBattle") {

                                //Start of battle Gate closed
                                sceneLoadingComponent.GateCloseTypeA();

                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (sceneLoadingComponent.IsFadeIn());

                            } else if (oldSceneName == "SceneBattle" && nextSceneName == "SceneResult") {

                                //Close the gate of battle results
                                sceneLoadingComponent.GateCloseTypeB();

                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (sceneLoadingComponent.IsFadeIn());

                            } else {

                                //Start effect of full screen connecting
                                sceneLoadingComponent.FullScreenConnectingStart();

                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (sceneLoadingComponent.IsFadeIn());
                            }
                        }
                    }

                    //Hide purchase and age windows
                    mainFrameComponent.HideSoulPurchaseWindow();
                    mainFrameComponent.HideSoulPurchaseConfirmation();
                    mainFrameComponent.HidePurchaseWindow();
                    mainFrameComponent.HidePCPurchaseConfirmation();
                    mainFrameComponent.HideAgeVerification();
                    mainFrameComponent.HideAgeConfirmation();

                    //Disable Scene (current scene)
                    if (currentSceneName != null) {

                        //Scene Object Acquisition
                        GameObject oldSceneObject = GameObject.Find("/" + currentSceneName);
                        SceneObject oldSceneObjectComponent = null;
                        if (oldSceneObject != null) {

                            //Scene Object Get Component
                            oldSceneObjectComponent = oldSceneObject.GetComponent<SceneObject>();
                            if (oldSceneObjectComponent != null) {

                                oldSceneObjectComponent.SceneDisable();
                            }

                            // The root is deactivated before UnloadScene so the old scene stops
                            // updating and drawing while it is torn down.
                            oldSceneObject.SetActive(false);

                            //Abort the current scene
                            SceneManager.UnloadScene(currentSceneName);
                        }
                    }

                    //Delete Unnecessary Resource
                    Resources.UnloadUnusedAssets();

                    //Memory Compaction
                    GC.Collect();

                    // Environment info, server time and client version are fetched only on the
                    // first logo-to-title step. Each request repeats until IsConnectionSuccess, so
                    // a lasting failure keeps the transition waiting with no limit.
                    if (oldSceneName == "SceneLogo" && nextSceneName == "SceneTitle") {

                        //////////////////////// Acquisition of environmental information

                        do {

                            //Acquisition of environmental information
                            httpConnectionManagerComponent.GetEnvironmentInfoConnection(null);

                            //Wait for connection to complete
                            do {

                                yield return new WaitForSeconds(0.01f);

                            } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.get_environment_info));

                        } while (!httpConnectionManagerComponent.IsConnectionSuccess());

                        //API result code
                        resultCode = httpConnectionManagerComponent.GetResultCode();

                        ///////////////////////// Acquisition of server time

                        do {

                            //Acquisition of server time
                            httpConnectionManagerComponent.GetServerTimeConnection(null);

                            //Wait for connection to complete
                            do {

                                yield return new WaitForSeconds(0.01f);

                            } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.get_server_time));

                        } while (!httpConnectionManagerComponent.IsConnectionSuccess());

                        ///////////////////////// Acquisition of client version

                        do {

                            //Acquisition of client version
                            httpConnectionManagerComponent.GetClientVersionConnection(null);

                            //Wait for connection to complete
                            do {

                                yield return new WaitForSeconds(0.01f);

                            } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.get_client_version));

                        } while (!httpConnectionManagerComponent.IsConnectionSuccess());
                    }

                    //Resource update outside of the login flow
                    if (oldSceneName != "SceneTitle" || nextSceneName != "SceneMyPage") {

                        // Bootstrap and tutorial scenes never start a download. For other scenes,
                        // CheckResourceList decides whether the version reported by the server
                        // needs an update.
                        if (nextSceneName != "MainFrame" && nextSceneName != "SceneLoading" && nextSceneName != "SceneTutorial" && nextSceneName != "SceneLogo" && nextSceneName != "SceneTitle" && resourceDownloadManagerComponent.CheckResourceList(httpConnectionManagerComponent.GetGameResourceVersion())) {

                            //Get scene of the loading
                            if (sceneLoadingObject != null) {

                                //Activity
                                sceneLoadingObject.SetActive(true);
                                SceneLoading sceneLoadingComponent = sceneLoadingObject.GetComponent<SceneLoading>();
                                sceneLoadingComponent.ChangeDispStateResourceDownloadProgress(true);
                            }

                            //Resource update
                            resourceDownloadManagerComponent.StartGameResourceUpdate();

                            //Wait for completion
                            do {

                                yield return new WaitForSeconds(0.01f);

                            } while (resourceDownloadManagerComponent.IsConnecting() && resourceDownloadManagerComponent.GetAllProgress() < 1.0f);


                            //Get scene of the loading
                            if (sceneLoadingObject != null) {

                                //Activity
                                sceneLoadingObject.SetActive(true);
                                SceneLoading sceneLoadingComponent = sceneLoadingObject.GetComponent<SceneLoading>();
                                sceneLoadingComponent.ChangeDispStateResourceDownloadProgress(false);
                            }

                            //Unit master data read
                            gameManagerComponent.LoadUnitMasterData(ResourceDownloadManager.ReadFileString("UnitMasterData.xml"));

                            //SPCard master data load
                            gameManagerComponent.LoadSPCardMasterData(ResourceDownloadManager.ReadFileString("SPCardMasterData.xml"));

                            //SPCard level master data read
                            gameManagerComponent.LoadSPCardLevelMasterData(ResourceDownloadManager.ReadFileString("SPCardLevelMasterData.xml"));

                            //Booster master data load
                            gameManagerComponent.LoadBoosterMasterData(ResourceDownloadManager.ReadFileString("BoosterMasterData.xml"));

                            //Title master data load
                            gameManagerComponent.LoadTitleMasterData(ResourceDownloadManager.ReadFileString("TitleMasterData.xml"));

                            //Player skill master data load
                            gameManagerComponent.LoadPlayerSkillMasterData(ResourceDownloadManager.ReadFileString("PlayerSkillMasterData.xml"));

                            //NPC master data read
                            gameManagerComponent.LoadNPCMasterData(ResourceDownloadManager.ReadFileString("NPCMasterData.xml"));

                            //NPC voice master data load
                            gameManagerComponent.LoadNPCVoiceMasterData(ResourceDownloadManager.ReadFileString("NPCVoiceMasterData.xml"));

                            //Item master data load
                            gameManagerComponent.LoadItemMasterData(ResourceDownloadManager.ReadFileString("ItemMasterData.xml"));

                            //Mission master data load
                            gameManagerComponent.LoadMissionMasterData(ResourceDownloadManager.ReadFileString("MissionMasterData.xml"));

                            //Gacha master data load
                            gameManagerComponent.LoadGachaMasterData(ResourceDownloadManager.ReadFileString("GachaMasterData.xml"));

                            //Login bonus master data load
                            gameManagerComponent.LoadLoginBonusMasterData(ResourceDownloadManager.ReadFileString("LoginBonusMasterData.xml"));

                            //Arena shop master data load
                            gameManagerComponent.LoadArenaShopMasterData(ResourceDownloadManager.ReadFileString("ArenaShopItemMasterData.xml"));

                            //HomeNavi Master data read
                            gameManagerComponent.LoadHomeNaviMasterData(ResourceDownloadManager.ReadFileString("HomeNaviMasterData.xml"));

                            //LoadKyoukaPointMasterData Master data read
                            gameManagerComponent.LoadKyoukaPointMasterData(ResourceDownloadManager.ReadFileString("KyoukaPointMasterData.xml"));

                            //Card album master data read
                            gameManagerComponent.LoadCardAlbumMasterData(ResourceDownloadManager.ReadFileString("CardAlbumMasterData.xml"));

                            //Add download cue sheet
                            CRIManager criManagerComponent = GameObject.Find("/MainFrame").GetComponentInChildren<CRIManager>();
                            criManagerComponent.AddDownloadCueSheet();
                        }
                    }

                    // Login sequence: native token, gateway session, then login. The token and
                    // session steps retry until they succeed. Their order follows from each call
                    // depending on the one before.
                    if (oldSceneName == "SceneTitle" && nextSceneName == "SceneMyPage") {

                        /////////////////////// Token acquisition

                        do {

                            //Token acquisition
                            httpConnectionManagerComponent.GetNativeTokenConnection(null);

                            //Wait for connection to complete
                            do {

                                yield return new WaitForSeconds(0.01f);

                            } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.get_native_token));

                        } while (!httpConnectionManagerComponent.IsConnectionSuccess());

                        /////////////////////// Gateway session creation

                        do {

                            //Gateway session creation
                            httpConnectionManagerComponent.GatewayNativeSessionCreateConnection(null);

                            //Wait for connection to complete
                            do {

                                yield return new WaitForSeconds(0.01f);

                            } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.gateway_native_session_create));

                        } while (!httpConnectionManagerComponent.IsConnectionSuccess());

                        /////////////////////// Login to the server

                        //Get my user ID
                        string userID = httpConnectionManagerComponent.GetMyNativeUserId();

                        //Is hikitugi?
                        bool isHikitugi = false;

                        // An empty native user ID starts a one-shot login with the flag set to
                        // true. Success marks the account as taken over (isHikitugi). Failure
                        // creates a new session and user, each retried until it succeeds.
                        if (userID == null || userID.Length <= 0) {

                            //Login
                            httpConnectionManagerComponent.LoginConnection(null, true);

                            //Wait for connection to complete
                            do {

                                yield return new WaitForSeconds(0.01f);

                            } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.login));


                            if (httpConnectionManagerComponent.IsConnectionSuccess()) {

                                //在Login登録の場合
                                isHikitugi = true;

                            } else {

                                do {

                                    /////////////////////// Gateway session creation

                                    //Gateway session creation
                                    httpConnectionManagerComponent.GatewayNativeSessionCreateConnection(null);

                                    //Wait for connection to complete
                                    do {

                                        yield return new WaitForSeconds(0.01f);

                                    } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.gateway_native_session_create));

                                } while (!httpConnectionManagerComponent.IsConnectionSuccess());

                                do {

                                    /////////////////////User Creatin
                                    httpConnectionManagerComponent.UserCreateConnection(null);

                                    //Wait for connection to complete
                                    do {

                                        yield return new WaitForSeconds(0.01f);

                                    } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.user_create));

                                } while (!httpConnectionManagerComponent.IsConnectionSuccess());
                            }

                        } else {

                            // A known user ID logs in with the flag false and retries until it
                            // succeeds.
                            do {

                                /////////////////////// Login
                                httpConnectionManagerComponent.LoginConnection(null, false);

                                //Wait for connection to complete
                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.login));

                            } while (!httpConnectionManagerComponent.IsConnectionSuccess());
                        }

                        //Get your player ID
                        string playerID = PlayerPrefs.GetString("PlayerId", null);

                        //Is Create?
                        bool isPlayerCreated = (playerID != null && 0 < playerID.Length && playerID != "null");

                        //If there is no PlayerID or if it takes over, the load is performed
                        if (!isPlayerCreated || isHikitugi) {

                            /////////////////////// Load on first launch or hikitugi
                            httpConnectionManagerComponent.LoadConnection(null, true);

                            //Wait for connection to complete
                            do {

                                yield return new WaitForSeconds(0.01f);

                            } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.load));


                            if (httpConnectionManagerComponent.IsConnectionSuccess()) {

                                //在Login登録の場合
                                isHikitugi = true;

                            }
                        }

                        //If Player exists or has acquired assets by takeover
                        if (isPlayerCreated || isHikitugi) {

                            do {

                                /////////////////////// Load
                                httpConnectionManagerComponent.LoadConnection(null, false);

                                //Wait for connection to complete
                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.load));

                            } while (!httpConnectionManagerComponent.IsConnectionSuccess());

                            //Push notification is on
                            if (gameManagerComponent.OptionPushNotification != 0) {

                                //Get a push notification token
                                string token = NotificationController.GetDeviceToken();
                                if (token != null && 0 < token.Length) {

                                    do {

                                        //Register / update push notification token
                                        httpConnectionManagerComponent.PushNotificationTokenUpdateConnection(null, token);

                                        //Wait for connection to complete
                                        do {

                                            yield return new WaitForSeconds(0.01f);

                                        } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.push_notification_token_update));

                                    } while (!httpConnectionManagerComponent.IsConnectionSuccess());
                                }
                            }
                        }

                        /////////////////////// Tutorial check

                        //Get the tutorial progress status
                        int tutorialState = PlayerPrefs.GetInt("TutorialState", -1);

                        //Tutorial unfinished
                        if (!isPlayerCreated || (0 <= tutorialState && tutorialState < 10)) {

                            //Unless taken over
                            if (!isHikitugi) {

                                //Set the next scene name
                                nextSceneName = "SceneTutorial";
                            }
                        }


                        /////////////////////// Get resource version
                        if (resourceDownloadManagerComponent.CheckResourceList(httpConnectionManagerComponent.GetGameResourceVersion())) {

                            //Get scene of the loading
                            if (sceneLoadingObject != null) {

                                //Activity
                                sceneLoadingObject.SetActive(true);
                                SceneLoading sceneLoadingComponent = sceneLoadingObject.GetComponent<SceneLoading>();
                                sceneLoadingComponent.ChangeDispStateResourceDownloadProgress(true);
                            }

                            //Resource update
                            resourceDownloadManagerComponent.StartGameResourceUpdate();

                            //Wait download completes
                            do {

                                yield return new WaitForSeconds(0.01f);

                            } while (resourceDownloadManagerComponent.IsConnecting() && resourceDownloadManagerComponent.GetAllProgress() < 1.0f);


                            //Get scene of the loading
                            if (sceneLoadingObject != null) {

                                //Activity
                                sceneLoadingObject.SetActive(true);
                                SceneLoading sceneLoadingComponent = sceneLoadingObject.GetComponent<SceneLoading>();
                                sceneLoadingComponent.ChangeDispStateResourceDownloadProgress(false);
                            }
                        }

                        //Unit master data read
                        gameManagerComponent.LoadUnitMasterData(ResourceDownloadManager.ReadFileString("UnitMasterData.xml"));

                        //SPCard master data load
                        gameManagerComponent.LoadSPCardMasterData(ResourceDownloadManager.ReadFileString("SPCardMasterData.xml"));

                        //SPCard level master data read
                        gameManagerComponent.LoadSPCardLevelMasterData(ResourceDownloadManager.ReadFileString("SPCardLevelMasterData.xml"));

                        //Booster master data load
                        gameManagerComponent.LoadBoosterMasterData(ResourceDownloadManager.ReadFileString("BoosterMasterData.xml"));

                        //Title master data load
                        gameManagerComponent.LoadTitleMasterData(ResourceDownloadManager.ReadFileString("TitleMasterData.xml"));

                        //Player skill master data load
                        gameManagerComponent.LoadPlayerSkillMasterData(ResourceDownloadManager.ReadFileString("PlayerSkillMasterData.xml"));

                        //NPC master data read
                        gameManagerComponent.LoadNPCMasterData(ResourceDownloadManager.ReadFileString("NPCMasterData.xml"));

                        //NPC voice master data load
                        gameManagerComponent.LoadNPCVoiceMasterData(ResourceDownloadManager.ReadFileString("NPCVoiceMasterData.xml"));

                        //Item master data load
                        gameManagerComponent.LoadItemMasterData(ResourceDownloadManager.ReadFileString("ItemMasterData.xml"));

                        //Mission master data load
                        gameManagerComponent.LoadMissionMasterData(ResourceDownloadManager.ReadFileString("MissionMasterData.xml"));

                        //Gacha master data load
                        gameManagerComponent.LoadGachaMasterData(ResourceDownloadManager.ReadFileString("GachaMasterData.xml"));

                        //Login bonus master data load
                        gameManagerComponent.LoadLoginBonusMasterData(ResourceDownloadManager.ReadFileString("LoginBonusMasterData.xml"));

                        //Arena shop master data load
                        gameManagerComponent.LoadArenaShopMasterData(ResourceDownloadManager.ReadFileString("ArenaShopItemMasterData.xml"));

                        //HomeNavi Master data read
                        gameManagerComponent.LoadHomeNaviMasterData(ResourceDownloadManager.ReadFileString("HomeNaviMasterData.xml"));

                        //LoadKyoukaPointMasterData Master data read
                        gameManagerComponent.LoadKyoukaPointMasterData(ResourceDownloadManager.ReadFileString("KyoukaPointMasterData.xml"));

                        //Card album master data read
                        gameManagerComponent.LoadCardAlbumMasterData(ResourceDownloadManager.ReadFileString("CardAlbumMasterData.xml"));

                        //Add download cue sheet
                        CRIManager criManagerComponent = GameObject.Find("/MainFrame").GetComponentInChildren<CRIManager>();
                        criManagerComponent.AddDownloadCueSheet();

                    }else if( nextSceneName == "SceneCardMenu" ) {

                        // && binds tighter than ||. A battle start is requested whenever no battle
                        // player info exists, or when the previous scene is none of the listed
                        // ones and the battle is not a network battle.
                        if (!gameManagerComponent.HasBattlePlayerInfo ||
                            oldSceneName != "SceneStory" &&
                            oldSceneName != "SceneStoryDetailMenu" &&
                            oldSceneName != "SceneCardLevelUp" &&
                            oldSceneName != "SceneBattle" &&
                            !gameManagerComponent.isNetworkBattle) {

                            // Coming from the tutorial: header and footer are locked and a
                            // tutorial battle (kind 5) is started, retried until it succeeds.
                            // Chapter, section and paragraph are reset to 0 beforehand.
                            if (oldSceneName == "SceneTutorial") {

                                //ヘッダーフッターボタンを操作不能に
                                mainFrameComponent.SetHeaderFooterButtonEnable(false);

                                //いわゆるチュートリアルバトル
                                gameManagerComponent.BattleKind = 5;
                                gameManagerComponent.SelectChapterID = 0;
                                gameManagerComponent.SelectSectionID = 0;
                                gameManagerComponent.SelectParagraphID = 0;

                                //Start of battle
                                do {
                                    httpConnectionManagerComponent.BattleStartConnection(null,
                                            5,
                                            1,
                                            null, 0, 0, 0, 0, 0);


                                    //Wait for connection to complete
                                    do {

                                        yield return new WaitForSeconds(0.01f);

                                    } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.battle_start));

                                } while (!httpConnectionManagerComponent.IsConnectionSuccess());

                            } else {

                                //いわゆるふつうのバトル
                                gameManagerComponent.BattleKind = 1;
                                gameManagerComponent.SelectChapterID = 0;
                                gameManagerComponent.SelectSectionID = 0;
                                gameManagerComponent.SelectParagraphID = 0;

                                // Unlike the tutorial branch, this normal battle start (kind 1) is
                                // sent only once. HasBattlePlayerInfo becomes true even when the
                                // request failed.
                                httpConnectionManagerComponent.BattleStartConnection(null,
                                        1,
                                        1,
                                        null, 0, 0, 0, 0, 0);

                                //Wait for connection to complete
                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.battle_start));

                                gameManagerComponent.HasBattlePlayerInfo = true;
                            }
                        }

                    } else if( nextSceneName == "SceneMatching" ) {

                        //マッチングはBattleInfoない
                        gameManagerComponent.HasBattlePlayerInfo = true;

                    } else if (nextSceneName == "SceneBattle") {

                        if (oldSceneName == "SceneMatching") {

                            //プレイヤー対戦バトル実行
                            do {

                                // long.Parse throws when network_battle_player_id is not numeric,
                                // and that ends this coroutine with isSceneChange left true.
                                httpConnectionManagerComponent.PvpBattleExecuteConnection(null,
                                        gameManagerComponent.NetworkBattleKind,
                                        gameManagerComponent.SelectedDeckNo,
                                        null,
                                        long.Parse(gameManagerComponent.network_battle_player_id), gameManagerComponent.network_battle_deck_id );

                                //Wait for connection to complete
                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.battle_execute));

                            } while (!httpConnectionManagerComponent.IsConnectionSuccess());

                        } else {

                            //Run battle
                            do {

                                httpConnectionManagerComponent.BattleExecuteConnection(null,
                                gameManagerComponent.BattleKind,
                                gameManagerComponent.SelectedDeckNo,
                                null, gameManagerComponent.player_summary_info_native_user_id,
                                gameManagerComponent.SelectChapterID,
                                gameManagerComponent.SelectSectionID,
                                gameManagerComponent.SelectParagraphID, 0, 0);


                                //Wait for connection to complete
                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.battle_execute));

                            } while (!httpConnectionManagerComponent.IsConnectionSuccess());

                        }
						
						//Get scene of the battle loading
                        if (sceneLoadingObject == null) {

                            //Getting unloaded battle loading
                            sceneLoadingObject = GameObject.Find("/" + LoadSceneName);
                        }

                        // The battle info is shown on the loading cover, with a fixed 1 s pause so
                        // it can be read before the battle scene loads.
                        if (sceneLoadingObject != null) {

                            SceneLoading sceneLoadingComponent = sceneLoadingObject.GetComponent<SceneLoading>();

                            //Enable Scene
                            sceneLoadingComponent.SceneEnable();

                            //Display battle information
                            sceneLoadingComponent.DispBattleInfo();

                            //Delay to display loading screen
                            yield return new WaitForSeconds(1.0f);
                        }

                    }
                    else if (nextSceneName == "SceneDuelMenu") {
                        /////////////////////// 順位高得点情報の取得

                        do {

                            //順位高得点情報の取得
                            httpConnectionManagerComponent.RankingHighScoreGetRankInfoConnection(null);

                            //Wait for connection to complete
                            do {

                                yield return new WaitForSeconds(0.01f);

                            } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.ranking_high_score_get_rank_info));

                        } while (!httpConnectionManagerComponent.IsConnectionSuccess());
                    }else if( nextSceneName == "SceneProfile" ) {

                        /////////////////////// 順位高得点情報の取得(TOPに表示するユーザー情報)

                        do {

                            //順位高得点情報の取得
                            httpConnectionManagerComponent.RankingHighScoreGetRankInfoConnection(null);

                            //Wait for connection to complete
                            do {

                                yield return new WaitForSeconds(0.01f);

                            } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.ranking_high_score_get_rank_info));

                        } while (!httpConnectionManagerComponent.IsConnectionSuccess());


                    }else if( nextSceneName == "SceneRankingMenu" ) {

                        /////////////////////// ランキングランキングリストデフォステート（3位まで）の取得

                        do {

                            //ランキングランキングリストデフォステート（3位まで）の取得
                            httpConnectionManagerComponent.RankingHighScoreGetInfoConnection(null,1,"current");

                            //Wait for connection to complete
                            do {

                                yield return new WaitForSeconds(0.01f);

                            } while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.ranking_high_score_get_info));

                        } while (!httpConnectionManagerComponent.IsConnectionSuccess());

                    }

                    //Scenes that lock the header and footer
                    if (nextSceneName == "SceneTitle" ||
                        nextSceneName == "SceneMyPage" ||
                        nextSceneName == "SceneStoryMenu" ||
                        nextSceneName == "SceneStoryDetailMenu" ||
                        nextSceneName == "SceneSummonMenu" ||
                        nextSceneName == "SceneShopMenu") {

                            //ヘッダーフッターボタンを操作不能に
                            mainFrameComponent.SetHeaderFooterButtonEnable(false);

                    }

                    //Acquisition scene object
                    GameObject sceneObject = GameObject.Find("/" + nextSceneName);
                    SceneObject sceneObjectComponent = (sceneObject != null) ? sceneObject.GetComponent<SceneObject>() : null;
                    // Only a scene whose root object is missing gets loaded. If the root already
                    // exists, its SceneObject component is taken from that root and enabled at the
                    // end of this coroutine.
                    if (sceneObject == null) {

                        //New scene creation (additional scene)
                        sceneChangeProgress = SceneManager.LoadSceneAsync(nextSceneName, LoadSceneMode.Additive);

                        //Waiting for scene creation
                        yield return sceneChangeProgress;

                        //Waiting for the completion of initialization scene
                        sceneObject = GameObject.Find("/" + nextSceneName);
                        // Assumes the loaded scene has a root object with the scene's own name and
                        // a SceneObject component. Otherwise this line throws and the transition
                        // stays marked as running.
                        sceneObjectComponent = sceneObject.GetComponent<SceneObject>();

                        //The completion of initialization waits that the scene are created
                        do {
                            // Polls every 10 ms until the new scene's SceneObject reports
                            // IsInitialized, so the loading cover is never lifted over a scene
                            // that has not finished its own setup. If IsInitialized never becomes
                            // true, the transition never completes and isSceneChange stays true.
                            yield return new WaitForSeconds(0.01f);

                        } while (!sceneObjectComponent.IsInitialized());
                    }

                    //Update the current scene name
                    currentSceneName = nextSceneName;
                    // Clearing sceneChangeProgress together with currentSceneName lets the next
                    // changeScene pass its "sceneChangeProgress == null" check.
                    sceneChangeProgress = null;

                    /////////////////////// Scene of the loading

                    if (nextSceneName != null && 0 < nextSceneName.Length && nextSceneName != initSceneName) {

                        if (sceneLoadingObject == null) {

                            //Getting unloaded scene of the loading
                            sceneLoadingObject = GameObject.Find("/" + LoadSceneName);
                        }

                        if (sceneLoadingObject != null) {

                            SceneLoading sceneLoadingComponent = sceneLoadingObject.GetComponent<SceneLoading>();

                            //Enable Scene
                            sceneLoadingComponent.SceneEnable();

                            // The reveal effect mirrors the cover-up chosen earlier, with the same
                            // pair conditions in the same order.
                            if (oldSceneName == "SceneTitle" && nextSceneName == "SceneMyPage") {

                                //Full-screen end of connecting
                                sceneLoadingComponent.FullScreenConnectingEnd();

                                //Loading auto-hiding
                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (sceneLoadingObject.activeSelf && sceneLoadingComponent.IsFadeOut());

                            } else if (nextSceneName == "SceneTitle") {

                                //Perform the same production at the start of the game
                                sceneLoadingComponent.FadeOutTypeB();

                                //Loading auto-hiding
                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (sceneLoadingObject.activeSelf && sceneLoadingComponent.IsFadeOut());

                            } else if (nextSceneName == "SceneBattle") {

                                //Hide the battle information
                                sceneLoadingComponent.HideBattleInfo();

                                //Start of battle gate open
                                sceneLoadingComponent.GateOpenTypeA();

                                //Loading auto-hiding
                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (sceneLoadingObject.activeSelf && sceneLoadingComponent.IsFadeOut());

                            } else if (oldSceneName == "SceneBattle" && nextSceneName == "SceneResult") {

                                //Post-battle gate opens
                                sceneLoadingComponent.GateOpenTypeB();

                                //Loading auto-hiding
                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (sceneLoadingObject.activeSelf && sceneLoadingComponent.IsFadeOut());

                            } else {

                                //Full-screen end of connecting
                                sceneLoadingComponent.FullScreenConnectingEnd();

                                //Loading auto-hiding
                                do {

                                    yield return new WaitForSeconds(0.01f);

                                } while (sceneLoadingObject.activeSelf && sceneLoadingComponent.IsFadeOut());
                            }

                            // The overlay is always hidden after the reveal, whichever effect was
                            // used.
                            sceneLoadingObject.SetActive(false);
                        }
                    }

                    //Enable Scene (Scene after moving)
                    sceneObjectComponent.SceneEnable();

                    //End of creating a scene
                    isSceneChange = false;
                }
            }
        }
    }

    /// <summary>
    /// Whether creation is under way
    /// </summary>
    public bool IsSceneChange() {

        return isSceneChange;
    }

    /// <summary>
    /// Get old scene name
    /// </summary>
    public string GetOldSceneName() {

        return oldSceneName;
    }

    /// <summary>
    /// Get Current Scene Name
    /// </summary>
    public string GetCurrentSceneName() {

        // During a transition this reports the destination, so callers see the scene being entered
        // rather than the one being left.
        if (isSceneChange) {

            return nextSceneName;
        }

        return currentSceneName;
    }

    /// <summary>
    /// Start of full-screen connecting
    /// </summary>
    public IEnumerator StartFullScreenConnectingScene() {

        // Set before the loading overlay appears, so IsConnecting reports true while the overlay
        // is still fading in. Only the End methods clear it.
        isConnecting = true;

        //Delete Unnecessary Resource
        Resources.UnloadUnusedAssets();

        //Memory Compaction
        GC.Collect();

        //Scene of the loading
        if (sceneLoadingObject == null) {

            //Scene of the loading Generate
            SceneManager.LoadScene(LoadSceneName, LoadSceneMode.Additive);
            yield return new WaitForSeconds(0.01f);

            sceneLoadingObject = GameObject.Find("/" + LoadSceneName);
        }

        if (sceneLoadingObject != null) {

            //Activity
            sceneLoadingObject.SetActive(true);
            SceneLoading sceneLoadingComponent = sceneLoadingObject.GetComponent<SceneLoading>();

            //Enable Scene
            sceneLoadingComponent.SceneEnable();

            //Start of full-screen connecting
            sceneLoadingComponent.FullScreenConnectingStart();

            do {

                yield return new WaitForSeconds(0.01f);

            } while (sceneLoadingComponent.IsFadeIn());
        }
    }

    /// <summary>
    /// Full-screen connecting termination
    /// </summary>
    public IEnumerator EndFullScreenConnectingScene() {

        //Scene of the loading
        if (sceneLoadingObject == null) {

            //Getting unloaded scene of the loading
            sceneLoadingObject = GameObject.Find("/" + LoadSceneName);
        }

        if (sceneLoadingObject != null) {

            SceneLoading sceneLoadingComponent = sceneLoadingObject.GetComponent<SceneLoading>();

            //Enable Scene
            sceneLoadingComponent.SceneEnable();

            //Full-screen end of connecting
            sceneLoadingComponent.FullScreenConnectingEnd();

            //Loading auto-hiding
            do {

                yield return new WaitForSeconds(0.01f);

            } while (sceneLoadingObject.activeSelf && sceneLoadingComponent.IsFadeOut());

            sceneLoadingObject.SetActive(false);
        }

        //Delete Unnecessary Resource
        Resources.UnloadUnusedAssets();

        //Memory Compaction
        GC.Collect();

        isConnecting = false;
    }

    /// <summary>
    /// Tap Guard Toggle
    /// </summary>
    public void ChangeTapGuardState(bool flag)
    {
        // The path is resolved on every call. A missing MainFrame or TapGuard child throws here.
        GameObject tapGuardObject = GameObject.Find("/MainFrame").transform.Find("uGUI/SubCanvas/TapGuard").gameObject;
        tapGuardObject.SetActive(flag);
    }

    /// <summary>
    /// Start of connectinga scene
    /// </summary>
    public IEnumerator StartConnectingScene() {

        // The tap guard is switched on before the overlay exists, blocking input during the
        // fade-in.
        isConnecting = true;

        //Delete Unnecessary Resource
        Resources.UnloadUnusedAssets();

        //Memory Compaction
        GC.Collect();

        //タップガードの起動
        ChangeTapGuardState(true);

        //Scene of the loading
        if (sceneLoadingObject == null) {

            //Scene of the loading Generate
            SceneManager.LoadScene(LoadSceneName, LoadSceneMode.Additive);
            yield return new WaitForSeconds(0.01f);

            sceneLoadingObject = GameObject.Find("/" + LoadSceneName);
        }

        if (sceneLoadingObject != null) {

            //Activity
            sceneLoadingObject.SetActive(true);
            SceneLoading sceneLoadingComponent = sceneLoadingObject.GetComponent<SceneLoading>();

            //Enable Scene
            sceneLoadingComponent.SceneEnable();

            //Start of Connecting
            sceneLoadingComponent.ConnectingStart();

            do {

                yield return new WaitForSeconds(0.01f);

            } while (sceneLoadingComponent.IsFadeIn());
        }
    }

    /// <summary>
    /// Connecting termination
    /// </summary>
    public IEnumerator EndConnectingScene() {

        //タップガードの停止
        ChangeTapGuardState(false);

        //Scene of the loading
        if (sceneLoadingObject == null) {

            //Getting unloaded scene of the loading
            sceneLoadingObject = GameObject.Find("/" + LoadSceneName);
        }

        if (sceneLoadingObject != null) {

            SceneLoading sceneLoadingComponent = sceneLoadingObject.GetComponent<SceneLoading>();

            //Enable Scene
            sceneLoadingComponent.SceneEnable();

            //Connecting end
            sceneLoadingComponent.ConnectingEnd();

            //Loading auto-hiding
            while (sceneLoadingObject.activeSelf && sceneLoadingComponent.IsFadeOut()) {

                yield return new WaitForSeconds(0.01f);
            }

            sceneLoadingObject.SetActive(false);
        }

        //Delete Unnecessary Resource
        Resources.UnloadUnusedAssets();

        //Memory Compaction
        GC.Collect();

        isConnecting = false;
    }

    /// <summary>
    /// 接続終了
    /// </summary>
    public void EndConnectingSceneNow() {

        //タップガードの停止
        ChangeTapGuardState(false);

        //シーンのローディング
        if (sceneLoadingObject == null) {

            //シーンのローディングの取得
            sceneLoadingObject = GameObject.Find("/" + LoadSceneName);
        }

        // Immediate variant: ends connecting with no fade and no yield, so it can be called from
        // non-coroutine code.
        if (sceneLoadingObject != null) {

            SceneLoading sceneLoadingComponent = sceneLoadingObject.GetComponent<SceneLoading>();

            //シーン有効化
            sceneLoadingComponent.SceneEnable();

            //接続中終了
            sceneLoadingComponent.ConnectingEndNow();

            sceneLoadingObject.SetActive(false);
        }

        //不要リソースの削除
        Resources.UnloadUnusedAssets();

        //メモリ整理
        GC.Collect();

        isConnecting = false;
    }

    /// <summary>
    /// 接続中の取得
    /// </summary>
    /// <returns>接続中</returns>
    public bool IsConnecting() {

        return isConnecting;
    }

    /// <summary>
    /// シーンローディングの有効の取得
    /// </summary>
    /// <returns>有効</returns>
    public bool IsSceneLoadingActive() {

        // True only while the overlay is active itself. A parent's state is not taken into
        // account.
        if (sceneLoadingObject != null && sceneLoadingObject.activeSelf == true) {

            return true;
        }

        return false;
    }
}
