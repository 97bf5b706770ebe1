/*
 * Shows the deck preview screen and lets the player step through decks 1 to 5. Start sets up the
 * background, header, footer and music. The first Update calls initialize, which loads the deck
 * stored in gameManagerComponent.SelectedDeckNo. Each setDeck writes the chosen number back to the
 * game manager, swaps the name plate, the SP card, four unit card sprites and the deck name, then
 * hides deck_base. The next active Update shows deck_base again. Other buttons pass state to the
 * game manager and hand a scene name to the scene controller.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class SceneCardTop : SceneObject
{
    //通信待ち
    private bool isConnectionWait = false;

    public Image background_image;
    public GameObject deck_base;
    public Text deck_name;
    public Image[] unit_card;
    public Image sp_card;
    public Image name_base;
    public Sprite[] name_base_sprite;

    /// <summary>
    /// Deck numbers are 1-based (1 to 5), matching the deck_id - 1 indexing in setDeck.
    /// </summary>
    private int select_deck=1;
    // Use this for initialization
    public override void Start()
    {
        base.Start();
        background_image.sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_008");

        mainFrameComponent.SetHeaderDisp(true);

        mainFrameComponent.SetFooterDisp(true);
        mainFrameComponent.SetHeaderFooterButtonEnable(false);

        criManagerComponent.PlayBGM("main_page");
    }

    protected override void initialize()
    {
        // Restores whichever deck was last chosen, because setDeck stores every choice in
        // SelectedDeckNo.
        setDeck(gameManagerComponent.SelectedDeckNo);
        mainFrameComponent.SetHeaderFooterButtonEnable(true);

        base.initialize();
    }

    // Update is called once per frame
    public void Update()
    {
        if (isInitialized == false)
        {
            if (isStartInitialize == false)
            {
                isStartInitialize = true;
                initialize();
                isInitialized = true;
            }
            return;
        }
        if (isActive == true)
        {
            // setDeck turns deck_base off, so this switches it back on on the next active frame
            // after each deck change.
            if (deck_base.activeSelf == false)
            {
                deck_base.SetActive(true);
            }
        }
    }

    public override void ButtonActionBack()
    {
        OnClick_Back();
    }

    public override void SceneEnable()
    {
        base.SceneEnable();
    }

    public override void SceneDisable()
    {
        base.SceneDisable();
    }

    public void OnClick_left_arrow()
    {
        // Type 0 marks a leftward change and type 1 marks a rightward one, set before setDeck
        // hides and the next Update reshows deck_base.
        deck_base.GetComponent<DeckSelectAnimation>().type = 0;
        criManagerComponent.PlaySE("menu_select");
        // Steps back with wrap-around inside 1 to 5: deck 3 gives (6 % 5) + 1 = 2, and deck 1
        // gives (4 % 5) + 1 = 5.
        setDeck(((select_deck + 3) % 5) + 1);
    }
    public void OnClick_right_arrow()
    {
        deck_base.GetComponent<DeckSelectAnimation>().type = 1;
        criManagerComponent.PlaySE("menu_select");
        // Steps forward with wrap-around: deck 4 gives 5, and deck 5 gives (0) + 1 = 1.
        setDeck((select_deck % 5) + 1);
    }

	public void OnClick_card_levelup()
    {
        criManagerComponent.PlaySE("menu_kettei");
        // State 0 opens the level-up screen in level-up mode; back scene CARD_TOP is the same value
        // the deck edit button uses.
        gameManagerComponent.SceneCardLevelUpState = 0;
		gameManagerComponent.SceneCardLevelUpBackScene = CardMenuData.SCENE_TYPE.CARD_TOP;
        sceneControllerComponent.SetNextSceneName("SceneCardLevelUp");
    }
    public void OnClick_deck_edit()
    {
        criManagerComponent.PlaySE("menu_kettei");
        // State 1 opens the same level-up scene in deck edit mode.
        gameManagerComponent.SceneCardLevelUpState = 1;
		gameManagerComponent.SceneCardLevelUpBackScene = CardMenuData.SCENE_TYPE.CARD_TOP;
        sceneControllerComponent.SetNextSceneName("SceneCardLevelUp");
    }

    public void OnClick_album()
    {
        criManagerComponent.PlaySE("menu_kettei");
        sceneControllerComponent.SetNextSceneName("SceneCardAlbum");
    }

    private void setDeck(int deck_id)
    {
        select_deck = deck_id;
        gameManagerComponent.SelectedDeckNo = deck_id;
        // name_base_sprite needs at least five entries, one per deck number.
        name_base.sprite = name_base_sprite[deck_id - 1];
        int deck_index = GameUtil.getDeckIndex(gameManagerComponent, deck_id);
        // Only the first SP entry of the deck is displayed.
        int sp_index = GameUtil.GetSpIndex( gameManagerComponent, gameManagerComponent.deck_info_sp_uniq_id_list[deck_index][0] );
        int sp_id = gameManagerComponent.sp_info_sp_id[sp_index];
        sp_card.sprite = GameUtil.getSpCardMSprite(gameManagerComponent, sp_id);
        // unit_card and each deck's unit id list must hold at least four entries.
        for (int num = 1; num <= 4; num++)
        {
            int unit_index = GameUtil.GetUnitIndex( gameManagerComponent, gameManagerComponent.deck_info_unit_uniq_id_list[deck_index][num - 1] );
            int unit_id = gameManagerComponent.unit_info_unit_id[unit_index];
            unit_card[num - 1].sprite = GameUtil.getUnitCardMSprite(gameManagerComponent, unit_id);
        }
        deck_name.text = gameManagerComponent.deck_info_name[deck_index];
        deck_base.SetActive(false);
    }

    //戻るボタン
    public void OnClick_Back()
    {
        if( isConnectionWait == true )
        {
            return;
        }

        isConnectionWait = true;
        criManagerComponent.PlaySE("menu_kettei2");
        sceneControllerComponent.SetNextSceneName("SceneMyPage");
        return;
    }
}
