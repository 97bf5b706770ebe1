/*
 * Shows the duel menu with the player's daily, weekly and monthly ranks and buttons for duel,
 * ranking and back. Start points the SubCanvas at the main camera, turns on header and footer and
 * plays music. initialize, run from the first Update, sets the background, rank texts and optional
 * duel title image. It also hides the Duel and Ranking panels and enables header and footer
 * buttons. From then on, every active frame shows those panels again, so they appear only after
 * initialization finishes. The duel button clears gameManagerComponent.isNetworkBattle before
 * opening the card menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneDuelMenu : SceneObject
{
    public Text rank_day;
    public Text rank_week;
    public Text rank_month;

    // Use this for initialization
    public override void Start () {
        base.Start();

        // Duelがゴリゴリ動いても、表示崩れないように対応. (SubCanvasのカメラを設定)
        var subCanvas = gameObject.transform.Find( "uGUI/SubCanvas" );
        if( subCanvas != null )
        {
            var canvasGameObject = subCanvas.gameObject;
            if( canvasGameObject != null )
            {
                var canvas = canvasGameObject.GetComponent<Canvas>();
                if( canvas != null )
                {
                    canvas.worldCamera = Camera.main;
                }
            }
        }

        mainFrameComponent.SetHeaderDisp(true);
        mainFrameComponent.SetFooterDisp(true);
        mainFrameComponent.SetHeaderFooterButtonEnable(false);

        criManagerComponent.PlayBGM("main_page");
    }

    protected override void initialize()
    {
        gameObject.transform.Find( "uGUI/Canvas/BGImage" ).GetComponent<Image>().sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_001");

        // 日/週/月ランキングのランクセット
        var day = GameDefine.RankingPeriodType.DAY;
        var week = GameDefine.RankingPeriodType.WEEK;
        var month = GameDefine.RankingPeriodType.MONTH;

        // Each period stays at this placeholder unless a valid rank for it is found.
        var no_ranking = "-位";
        var rank_d = no_ranking;
        var rank_w = no_ranking;
        var rank_m = no_ranking;
        // The period type array and the rank array are parallel, and every entry is checked. For
        // example, types [DAY, WEEK] with ranks [12, NORANKING] give a daily text of 12 plus the
        // suffix, while the weekly text keeps the placeholder. If two entries share a period, the
        // later one wins.
        for ( int i = 0; i < gameManagerComponent.ranking_high_score_rank_info_ranking_period_type.Length; ++i ) {
            if ( gameManagerComponent.ranking_high_score_rank_info_ranking_period_type[i] == (int)day &&
                gameManagerComponent.ranking_high_score_rank_info_rank[i] != (int)GameDefine.RankingHighScoreRankInvalidValue.NORANKING ) {
                rank_d = gameManagerComponent.ranking_high_score_rank_info_rank[i] + "位";
            } else if ( gameManagerComponent.ranking_high_score_rank_info_ranking_period_type[i] == (int)week &&
                gameManagerComponent.ranking_high_score_rank_info_rank[i] != (int)GameDefine.RankingHighScoreRankInvalidValue.NORANKING ) {
                rank_w = gameManagerComponent.ranking_high_score_rank_info_rank[i] + "位";
            } else if ( gameManagerComponent.ranking_high_score_rank_info_ranking_period_type[i] == (int)month &&
                gameManagerComponent.ranking_high_score_rank_info_rank[i] != (int)GameDefine.RankingHighScoreRankInvalidValue.NORANKING ) {
                rank_m = gameManagerComponent.ranking_high_score_rank_info_rank[i] + "位";
            }
        }
        rank_day.text = rank_d;
        rank_week.text = rank_w;
        rank_month.text = rank_m;


        // Duelタイトルセット
        if( gameManagerComponent.image_url_info_duel_title_image_url != null )
        {
            gameObject.transform.Find( "uGUI/SubCanvas/Duel/DuelFrame" ).GetComponent<Image>().sprite = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(gameManagerComponent.image_url_info_duel_title_image_url, null, true );
        }

        // ボタンを表示させるタイミングをずらす.
        gameObject.transform.Find( "uGUI/SubCanvas/Duel" ).gameObject.SetActive( false );
        gameObject.transform.Find( "uGUI/SubCanvas/Ranking" ).gameObject.SetActive( false );

        mainFrameComponent.SetHeaderFooterButtonEnable(true);

        base.initialize();
    }

    // Update is called once per frame
    public void Update () {

        if ( isInitialized == false ) {
            if ( isStartInitialize == false ) {

                isStartInitialize = true;
                initialize();
                isInitialized = true;
            }
            return;
        } else if ( isActive == true ) {
            // Runs on every active frame, repeating the Find lookups each time.
            gameObject.transform.Find( "uGUI/SubCanvas/Duel" ).gameObject.SetActive( true );
            gameObject.transform.Find( "uGUI/SubCanvas/Ranking" ).gameObject.SetActive( true );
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

    public void DuelConfirmationButtonAction()
    {
        if (sceneControllerComponent != null)
        {
            criManagerComponent.PlaySE("menu_kettei");
            // SceneExchange sets this flag back to true when it returns to SceneCardMenu.
            gameManagerComponent.isNetworkBattle = false;
            sceneControllerComponent.SetNextSceneName("SceneCardMenu");
        }
    }

    public void RankingConfirmationButtonAction()
    {
        if (sceneControllerComponent != null)
        {
            criManagerComponent.PlaySE("menu_kettei");
            sceneControllerComponent.SetNextSceneName("SceneRankingMenu");
        }
    }

    public override void ButtonActionBack()
    {
        // Ignored until initialize has enabled the header and footer buttons.
        if( mainFrameComponent.IsHeaderFooterButtonEnable() == true )
        {
            criManagerComponent.PlaySE("menu_kettei2");
            sceneControllerComponent.SetNextSceneName("SceneMyPage");
        }
    }
}
