using UnityEngine;

public partial class GameManager {
	#region 共通項目

	/// <summary>
	///  メンテナンス文字列
	/// </summary>
	[HideInInspector]
	public string MaintenanceMessage;

	/// <summary>
	///  メンテナンス期間
	/// </summary>
	[HideInInspector]
	public string MaintenanceTerm;

	#endregion

	#region	済

	#region	状態イベント処理

	/// <summary>
	///  カード昇格シーン状態
	/// </summary>
	[HideInInspector]
	public int SceneCardLevelUpState;


	/// <summary>
	///  カード昇格シーン遷移元シーン
	/// </summary>
	[HideInInspector]
	public int SceneCardLevelUpBackScene;

	#endregion

	#region	OPTION

	/// <summary>
	///  対戦待機設定
	/// </summary>
	[HideInInspector]
	public int OptionLobiRec;

	#endregion

	#region	DUEL OPTION

	/// <summary>
	///  速度設定
	/// </summary>
	[HideInInspector]
	public int DuelOptionSpeed;

	/// <summary>
	/// 戦闘ナビ設定
	/// </summary>
	[HideInInspector]
	public int DuelOptionNavi;

	#endregion

	#region	バトル処理

	/// <summary>
	///  選択したチャプタのID
	/// </summary>
	[HideInInspector]
	public int SelectChapterID;

	/// <summary>
	/// 選択したセクションのID
	/// </summary>
	[HideInInspector]
	public int SelectSectionID;

	/// <summary>
	///  選択した場所イベントのID
	/// </summary>
	[HideInInspector]
	public int SelectParagraphID;

	/// <summary>
	/// バトル種別
	/// </summary>
	[HideInInspector]
	public int BattleKind;

	/// <summary>
	///  エンカウントしたNPCID
	/// </summary>
	[HideInInspector]
	public int StoryEncountNpcID;

	/// <summary>
	///  エンカウントしたバトル背景
	/// </summary>
	[HideInInspector]
	public string StoryEncountDuelBG;

	#endregion

	#region	その他

	/// <summary>
	///  シーン遷移前のプレイヤーレベル
	/// </summary>
	[HideInInspector]
	public int player_level_before;

	/// <summary>
	///  シーン遷移前のプレイヤー経験値
	/// </summary>
	[HideInInspector]
	public long player_exp_before;

	/// <summary>
	///  シーン遷移前の最大レベルアップフラグ
	/// </summary>
	[HideInInspector]
	public int is_level_plus_before;

	#endregion

	#region	プレイヤーの情報

	/// <summary>
	/// プレイヤーのアバター画像をDLしたか
	/// </summary>
	[HideInInspector]
	public bool IsPlayerAvaterDownload;

	#endregion

	#region	対戦相手の情報

	/// <summary>
	/// 対戦相手の情報を所持しているか
	/// </summary>
	[HideInInspector]
	public bool HasBattlePlayerInfo;

	#endregion

	#region	レビュー通知状態

	/// <summary>
	/// レビュー通知状態コード
	/// </summary>
	[HideInInspector]
	public int ReviewState;

	#endregion

	#endregion
	#region	ステータス情報[common_values]

	/// <summary>
	/// サーバー時刻
	/// </summary>
	[HideInInspector]
    public long server_time;

    /// <summary>
	/// クライアントバージョン
	/// </summary>
	[HideInInspector]
    public string client_version;

    /// <summary>
	/// 生年月
	/// </summary>
	[HideInInspector]
    public string birth_year_month;

    /// <summary>
	/// 年齢制限
	/// </summary>
	[HideInInspector]
    public int cesa_limit_age;

	#endregion
	#region	プレイヤー情報[player_info]

	/// <summary>
    /// プレイヤーID
	/// </summary>
	[HideInInspector]
    public string player_id;

    /// <summary>
    /// プレイヤー名
	/// </summary>
	[HideInInspector]
    public string player_name;

    /// <summary>
    /// プレイヤーレベル
	/// </summary>
	[HideInInspector]
    public int player_level;

    /// <summary>
    /// プレイヤー経験値
	/// </summary>
	[HideInInspector]
    public long player_exp;

    /// <summary>
    /// 最大レベルアップフラグ
	/// </summary>
	[HideInInspector]
    public int is_level_plus;

    /// <summary>
    /// 称号ユニークID
	/// </summary>
	[HideInInspector]
    public long title_uniq_id;

    #endregion
	#region	プレイヤースキル情報[player_skill_info]

	/// <summary>
    /// プレイヤースキルユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] player_skill_uniq_ids;

    #endregion
	#region	アバター情報[avatar_info]

	/// <summary>
    /// アバターパーツユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] avatar_parts_uniq_ids;

    #endregion
	#region	総保持上限情報[player_max_variable_info]

	/// <summary>
    /// 資産タイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] player_max_variable_type;

    /// <summary>
    /// 資産数量(配列)
	/// </summary>
	[HideInInspector]
    public long[] player_max_variable_amount;

    #endregion
	#region	ポイント情報[player_point_info]

	/// <summary>
    /// ポイントタイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] player_point_type;

    /// <summary>
    /// ポイント保持数量(配列)
	/// </summary>
	[HideInInspector]
    public long[] player_point_amount;

    /// <summary>
    /// 前回更新時間(配列)
	/// </summary>
	[HideInInspector]
    public long[] player_point_update_time;

    #endregion
	#region	更新されたポイント情報[player_point_update_info]

	/// <summary>
    /// ポイントタイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_player_point_type;

    /// <summary>
    /// ポイント保持数量(配列)
	/// </summary>
	[HideInInspector]
    public long[] update_player_point_amount;

    /// <summary>
    /// 前回更新時間(配列)
	/// </summary>
	[HideInInspector]
    public long[] update_player_point_update_time;

    #endregion
	#region	プレイヤーフラグ情報[player_flag_info]

	/// <summary>
    /// フラグキー(配列)
	/// </summary>
	[HideInInspector]
    public string[] player_flag_flag_key;

    /// <summary>
    /// フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] player_flag_flag;

    #endregion
	#region	コイン情報[coin_info]

	/// <summary>
    /// 保有コイン
	/// </summary>
	[HideInInspector]
    public int coin_info_has_coins;

    /// <summary>
    /// 保有有償コイン
	/// </summary>
	[HideInInspector]
    public int coin_info_has_paid_coins;

    /// <summary>
    /// 保有無償コイン
	/// </summary>
	[HideInInspector]
    public int coin_info_has_free_coins;

    #endregion
	#region	ソウルカード情報[soul_card_info]

	/// <summary>
    /// ソウルカード
	/// </summary>
	[HideInInspector]
    public int SoulCardInfoHasSoulCards;

    /// <summary>
    /// 有償ソウルカード
	/// </summary>
	[HideInInspector]
    public int SoulCardInfoPaidSoulCards;

    /// <summary>
    /// 無償ソウルカード
	/// </summary>
	[HideInInspector]
    public int SoulCardInfoFreeSoulCards;

    #endregion
	#region	プレイヤー対戦戦績[player_result_info]

	/// <summary>
    /// 末戦績_スコア
	/// </summary>
	[HideInInspector]
    public long player_result_score;

    /// <summary>
    /// 末戦績_勝
	/// </summary>
	[HideInInspector]
    public long player_result_win;

    /// <summary>
    /// 末戦績_負
	/// </summary>
	[HideInInspector]
    public long player_result_lose;

    /// <summary>
    /// 末戦績_戦
	/// </summary>
	[HideInInspector]
    public long player_result_match;

    /// <summary>
    /// 末戦績_連勝数
	/// </summary>
	[HideInInspector]
    public long player_result_c_win;

    /// <summary>
    /// 最高記録_連勝数
	/// </summary>
	[HideInInspector]
    public long player_result_best_c_win;

    /// <summary>
    /// 最高記録_残りHP
	/// </summary>
	[HideInInspector]
    public long player_result_best_hp;

    /// <summary>
    /// 最高記録_累積総攻撃力
	/// </summary>
	[HideInInspector]
    public long player_result_best_ap;

    /// <summary>
    /// 最高記録_累積総ダメージ
	/// </summary>
	[HideInInspector]
    public long player_result_best_damage;

    /// <summary>
    /// 最高記録_アタックシップ勝利数
	/// </summary>
	[HideInInspector]
    public long player_result_best_sp_win;

    /// <summary>
    /// 最高記録_先行勝利数
	/// </summary>
	[HideInInspector]
    public long player_result_best_1st_win;

    /// <summary>
    /// 最高記録_総攻撃回数
	/// </summary>
	[HideInInspector]
    public long player_result_best_attack;

    /// <summary>
    /// 最高記録_総クリティカル回数
	/// </summary>
	[HideInInspector]
    public long player_result_best_critical;

    /// <summary>
    /// 最高記録_最速決着ターン数
	/// </summary>
	[HideInInspector]
    public long player_result_best_turn;

    /// <summary>
    /// 最高記録_勝利時総合スコア
	/// </summary>
	[HideInInspector]
    public long player_result_best_match_score;

    #endregion
	#region	プレイヤー通知設定[player_seting_info]

	/// <summary>
    /// プルッシュ通知
	/// </summary>
	[HideInInspector]
    public int player_setting_info_push_notification;

    #endregion
	#region	ユニット情報[unit_info]

	/// <summary>
    /// ユニットユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] unit_info_unit_uniq_id;

    /// <summary>
    /// ユニットID(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_unit_id;

    /// <summary>
    /// ユニットレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_level;

    /// <summary>
    /// ユニット経験値(配列)
	/// </summary>
	[HideInInspector]
    public long[] unit_info_exp;

    /// <summary>
    /// ロックフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_is_locked;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_is_new;

    /// <summary>
    /// カード枚数(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_number_of_cards;

    /// <summary>
    /// 使用数(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_number_of_use;

    /// <summary>
    /// レアリティ(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_rarity;

    /// <summary>
    /// 属性ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_attr_id;

    /// <summary>
    /// 種族ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_race_id;

    /// <summary>
    /// レベル上げるタイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_level_up_type;

    /// <summary>
    /// AP(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_ap;

    /// <summary>
    /// HP(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_hp;

    /// <summary>
    /// 初期前方ATP(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_front_atp;

    /// <summary>
    /// 初期後方ATP(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_rear_atp;

    /// <summary>
    /// 素早さ(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_info_agility;

    /// <summary>
    /// 入手日時(配列)
	/// </summary>
	[HideInInspector]
    public long[] unit_info_create_time;

    #endregion
	#region	ユニット情報(追加)[add_unit_info]

	/// <summary>
    /// ユニットユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_unit_info_unit_uniq_id;

    /// <summary>
    /// ユニットID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_unit_id;

    /// <summary>
    /// ユニットレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_level;

    /// <summary>
    /// ユニット経験値(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_unit_info_exp;

    /// <summary>
    /// ロックフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_is_locked;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_is_new;

    /// <summary>
    /// カード枚数(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_number_of_cards;

    /// <summary>
    /// 使用数(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_number_of_use;

    /// <summary>
    /// レアリティ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_rarity;

    /// <summary>
    /// 属性ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_attr_id;

    /// <summary>
    /// 種族ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_race_id;

    /// <summary>
    /// レベル上げるタイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_level_up_type;

    /// <summary>
    /// AP(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_ap;

    /// <summary>
    /// HP(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_hp;

    /// <summary>
    /// 初期前方ATP(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_front_atp;

    /// <summary>
    /// 初期後方ATP(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_rear_atp;

    /// <summary>
    /// 素早さ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_unit_info_agility;

    /// <summary>
    /// 入手日時(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_unit_info_create_time;

    #endregion
	#region	ユニット情報(レベル更新)[level_update_unit_info]

	/// <summary>
    /// ユニットユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] level_update_unit_info_unit_uniq_id;

    /// <summary>
    /// ユニットID(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_unit_id;

    /// <summary>
    /// ユニットレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_level;

    /// <summary>
    /// ユニット経験値(配列)
	/// </summary>
	[HideInInspector]
    public long[] level_update_unit_info_exp;

    /// <summary>
    /// ロックフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_is_locked;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_is_new;

    /// <summary>
    /// カード枚数(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_number_of_cards;

    /// <summary>
    /// 使用数(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_number_of_use;

    /// <summary>
    /// レアリティ(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_rarity;

    /// <summary>
    /// 属性ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_attr_id;

    /// <summary>
    /// 種族ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_race_id;

    /// <summary>
    /// レベル上げるタイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_level_up_type;

    /// <summary>
    /// AP(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_ap;

    /// <summary>
    /// HP(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_hp;

    /// <summary>
    /// 初期前方ATP(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_front_atp;

    /// <summary>
    /// 初期後方ATP(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_rear_atp;

    /// <summary>
    /// 素早さ(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_unit_info_agility;

    /// <summary>
    /// 入手日時(配列)
	/// </summary>
	[HideInInspector]
    public long[] level_update_unit_info_create_time;

    #endregion
	#region	ユニット強化状況[unit_enhance_state]

	/// <summary>
    /// ユニットID(配列)
	/// </summary>
	[HideInInspector]
    public int[] duplicate_unit_id_list;

    /// <summary>
    /// ユニットユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] remove_unit_uniq_id_list;

    #endregion
	#region	ユニット経験値[unit_exp_info]

	/// <summary>
    /// ユニットユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] unit_exp_unit_uniq_id;

    /// <summary>
    /// 経験値(配列)
	/// </summary>
	[HideInInspector]
    public long[] unit_exp_exp;

    #endregion
	#region	ユニットカード枚数[unit_number_of_cards_info]

	/// <summary>
    /// ユニットユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] unit_number_of_cards_unit_uniq_id;

    /// <summary>
    /// カード枚数(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_number_of_cards_number_of_cards;

    /// <summary>
    /// レベル上限治癒フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_number_of_cards_is_level_limit_update;

    #endregion
	#region	ユニット使用数[unit_number_of_use_info]

	/// <summary>
    /// ユニットユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] unit_number_of_use_unit_uniq_id;

    /// <summary>
    /// 使用数(配列)
	/// </summary>
	[HideInInspector]
    public int[] unit_number_of_use_number_of_use;

    #endregion
	#region	SP情報[sp_info]

	/// <summary>
    /// SPユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] sp_info_sp_uniq_id;

    /// <summary>
    /// SPID(配列)
	/// </summary>
	[HideInInspector]
    public int[] sp_info_sp_id;

    /// <summary>
    /// SPレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] sp_info_level;

    /// <summary>
    /// SP経験値(配列)
	/// </summary>
	[HideInInspector]
    public long[] sp_info_exp;

    /// <summary>
    /// ロックフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] sp_info_is_locked;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] sp_info_is_new;

    /// <summary>
    /// カード枚数(配列)
	/// </summary>
	[HideInInspector]
    public int[] sp_info_number_of_cards;

    /// <summary>
    /// 使用数(配列)
	/// </summary>
	[HideInInspector]
    public int[] sp_info_number_of_use;

    /// <summary>
    /// レアリティ(配列)
	/// </summary>
	[HideInInspector]
    public int[] sp_info_rarity;

    /// <summary>
    /// 入手日時(配列)
	/// </summary>
	[HideInInspector]
    public long[] sp_info_create_time;

    #endregion
	#region	SP情報(追加)[add_sp_info]

	/// <summary>
    /// SPユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_sp_info_sp_uniq_id;

    /// <summary>
    /// SPID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_sp_info_sp_id;

    /// <summary>
    /// SPレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_sp_info_level;

    /// <summary>
    /// SP経験値(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_sp_info_exp;

    /// <summary>
    /// ロックフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_sp_info_is_locked;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_sp_info_is_new;

    /// <summary>
    /// カード枚数(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_sp_info_number_of_cards;

    /// <summary>
    /// 使用数(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_sp_info_number_of_use;

    /// <summary>
    /// レアリティ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_sp_info_rarity;

    /// <summary>
    /// 入手日時(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_sp_info_create_time;

    #endregion
	#region	SP情報(レベル更新)[level_update_sp_info]

	/// <summary>
    /// SPユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] level_update_sp_info_sp_uniq_id;

    /// <summary>
    /// SPID(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_sp_info_sp_id;

    /// <summary>
    /// SPレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_sp_info_level;

    /// <summary>
    /// SP経験値(配列)
	/// </summary>
	[HideInInspector]
    public long[] level_update_sp_info_exp;

    /// <summary>
    /// ロックフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_sp_info_is_locked;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_sp_info_is_new;

    /// <summary>
    /// カード枚数(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_sp_info_number_of_cards;

    /// <summary>
    /// 使用数(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_sp_info_number_of_use;

    /// <summary>
    /// レアリティ(配列)
	/// </summary>
	[HideInInspector]
    public int[] level_update_sp_info_rarity;

    /// <summary>
    /// 入手日時(配列)
	/// </summary>
	[HideInInspector]
    public long[] level_update_sp_info_create_time;

    #endregion
	#region	SPカード重複状況[sp_enhance_state]

	/// <summary>
    /// SPID(配列)
	/// </summary>
	[HideInInspector]
    public int[] duplicate_sp_id_list;

    /// <summary>
    /// SPユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] remove_sp_uniq_id_list;

    #endregion
	#region	SP経験値[sp_exp_info]

	/// <summary>
    /// SPユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] sp_exp_sp_uniq_id;

    /// <summary>
    /// 経験値(配列)
	/// </summary>
	[HideInInspector]
    public long[] sp_exp_exp;

    #endregion
	#region	SPカード枚数[sp_number_of_card_info]

	/// <summary>
    /// SPユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] sp_number_of_cards_sp_uniq_id;

    /// <summary>
    /// カード枚数(配列)
	/// </summary>
	[HideInInspector]
    public int[] sp_number_of_cards_number_of_cards;

    /// <summary>
    /// レベル上限治癒フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] sp_number_of_cards_is_level_limit_update;

    #endregion
	#region	SP使用数[sp_number_of_use_info]

	/// <summary>
    /// SPユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] sp_number_of_use_sp_uniq_id;

    /// <summary>
    /// 使用数(配列)
	/// </summary>
	[HideInInspector]
    public int[] sp_number_of_use_number_of_use;

    #endregion
	#region	ブースター情報[booster_info]

	/// <summary>
    /// ブースターユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] booster_info_booster_uniq_id;

    /// <summary>
    /// ブースターID(配列)
	/// </summary>
	[HideInInspector]
    public int[] booster_info_booster_id;

    /// <summary>
    /// ブースター所持個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] booster_info_amount;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] booster_info_is_new;

    #endregion
	#region	ブースター情報(追加)[add_booster_info]

	/// <summary>
    /// ブースターユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_booster_info_booster_uniq_id;

    /// <summary>
    /// ブースターID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_booster_info_booster_id;

    /// <summary>
    /// ブースター所持個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_booster_info_amount;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_booster_info_is_new;

    #endregion
	#region	ブースター削除状態[booster_remove_state]

	/// <summary>
    /// ブースターユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] remove_booster_uniq_id_list;

    #endregion
	#region	ブースター個数情報[booster_amount_info]

	/// <summary>
    /// ブースターユニットユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] booster_amount_booster_uniq_id;

    /// <summary>
    /// ブースター所持個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] booster_amount_amount;

    #endregion
	#region	デッキ情報[deck_info]

	/// <summary>
    /// デッキ番号
	/// </summary>
	[HideInInspector]
    public int[] deck_info_deck_no;

    /// <summary>
    /// デッキ名
	/// </summary>
	[HideInInspector]
    public string[] deck_info_name;

    /// <summary>
    /// ユニットユニークID(二次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] deck_info_unit_uniq_id_list;

    /// <summary>
    /// SPユニークID(二次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] deck_info_sp_uniq_id_list;

    #endregion
	#region	デッキ完全自動編成情報[deck_full_auto_update_info]

	/// <summary>
    /// デッキ番号
	/// </summary>
	[HideInInspector]
    public int deck_full_auto_update_info_deck_info_deck_no;

    /// <summary>
    /// デッキ名
	/// </summary>
	[HideInInspector]
    public string deck_full_auto_update_info_deck_info_name;

    /// <summary>
    /// ユニットユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] deck_full_auto_update_info_deck_info_unit_uniq_id_list;

    /// <summary>
    /// SPユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] deck_full_auto_update_info_deck_info_sp_uniq_id_list;

    #endregion
	#region	アバター情報[avatar_parts_info]

	/// <summary>
    /// アバターパーツユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] avatar_parts_info_avatar_parts_uniq_id;

    /// <summary>
    /// アバターパーツID(配列)
	/// </summary>
	[HideInInspector]
    public int[] avatar_parts_info_avatar_parts_id;

    /// <summary>
    /// ロックフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] avatar_parts_info_is_locked;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] avatar_parts_info_is_new;

    #endregion
	#region	アバター情報(追加)[add_avatar_parts_info]

	/// <summary>
    /// アバターパーツユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_avatar_parts_info_avatar_parts_uniq_id;

    /// <summary>
    /// アバターパーツID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_avatar_parts_info_avatar_parts_id;

    /// <summary>
    /// ロックフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_avatar_parts_info_is_locked;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_avatar_parts_info_is_new;

    #endregion
	#region	アバター情報(更新)[update_avatar_parts_info]

	/// <summary>
    /// アバターパーツユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] update_avatar_parts_uniq_ids;

    #endregion
	#region	アイテム情報[item_info]

	/// <summary>
    /// アイテムユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] item_info_item_uniq_id;

    /// <summary>
    /// アイテムID(配列)
	/// </summary>
	[HideInInspector]
    public int[] item_info_item_id;

    /// <summary>
    /// アイテム所持個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] item_info_amount;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] item_info_is_new;

    #endregion
	#region	アイテム情報(追加)[add_item_info]

	/// <summary>
    /// アイテムユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_item_info_item_uniq_id;

    /// <summary>
    /// アイテムID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_item_info_item_id;

    /// <summary>
    /// アイテム所持個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_item_info_amount;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_item_info_is_new;

    #endregion
	#region	アイテム削除状態[item_remove_state]

	/// <summary>
    /// アイテムユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] remove_item_uniq_id_list;

    #endregion
	#region	アイテム個数情報[item_amount_info]

	/// <summary>
    /// アイテムユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] item_amount_item_uniq_id;

    /// <summary>
    /// アイテム所持個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] item_amount_amount;

    #endregion
	#region	アイテムオーバーフロー個数情報[overflow_item_amount_info]

	/// <summary>
    /// アイテムユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] overflow_item_amount_item_uniq_id;

    /// <summary>
    /// アイテム所持個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] overflow_item_amount_amount;

    #endregion
	#region	称号情報[title_info]

	/// <summary>
    /// 称号ユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] title_info_title_uniq_id;

    /// <summary>
    /// 称号ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] title_info_title_id;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] title_info_is_new;

    #endregion
	#region	称号情報(追加)[add_title_info]

	/// <summary>
    /// 称号ユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_title_info_title_uniq_id;

    /// <summary>
    /// 称号ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_title_info_title_id;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_title_info_is_new;

    #endregion
	#region	プレゼント情報[present_info]

	/// <summary>
    /// プレゼントユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] present_info_present_uniq_id;

    /// <summary>
    /// 資産タイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] present_info_asset_type;

    /// <summary>
    /// 資産ID(配列)
	/// </summary>
	[HideInInspector]
    public long[] present_info_asset_id;

    /// <summary>
    /// 資産レベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] present_info_level;

    /// <summary>
    /// 資産個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] present_info_asset_amount;

    /// <summary>
    /// メッセージ(配列)
	/// </summary>
	[HideInInspector]
    public string[] present_info_message;

    /// <summary>
    /// ゲーム内名(配列)
	/// </summary>
	[HideInInspector]
    public string[] present_info_sender_name;

    /// <summary>
    /// 送信日時(配列)
	/// </summary>
	[HideInInspector]
    public string[] present_info_send_date;

    /// <summary>
    /// 有効期限(配列)
	/// </summary>
	[HideInInspector]
    public string[] present_info_expire_date;

    /// <summary>
    /// 期限残り時間(配列)
	/// </summary>
	[HideInInspector]
    public long[] present_info_expire_time;

    #endregion
	#region	プレゼント情報(追加)[add_present_info]

	/// <summary>
    /// プレゼントユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_present_info_present_uniq_id;

    /// <summary>
    /// 資産タイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_present_info_asset_type;

    /// <summary>
    /// 資産ID(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_present_info_asset_id;

    /// <summary>
    /// 資産レベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_present_info_level;

    /// <summary>
    /// 資産個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_present_info_asset_amount;

    /// <summary>
    /// メッセージ(配列)
	/// </summary>
	[HideInInspector]
    public string[] add_present_info_message;

    /// <summary>
    /// ゲーム内名(配列)
	/// </summary>
	[HideInInspector]
    public string[] add_present_info_sender_name;

    /// <summary>
    /// 送信日時(配列)
	/// </summary>
	[HideInInspector]
    public string[] add_present_info_send_date;

    /// <summary>
    /// 有効期限(配列)
	/// </summary>
	[HideInInspector]
    public string[] add_present_info_expire_date;

    /// <summary>
    /// 期限残り時間(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_present_info_expire_time;

    #endregion
	#region	プレゼント情報(受け取り処理)[receive_present_info]

	/// <summary>
    /// プレゼントユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] receive_present_info_present_uniq_id;

    /// <summary>
    /// 資産タイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] receive_present_info_asset_type;

    /// <summary>
    /// 資産ID(配列)
	/// </summary>
	[HideInInspector]
    public long[] receive_present_info_asset_id;

    /// <summary>
    /// 資産レベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] receive_present_info_level;

    /// <summary>
    /// 資産個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] receive_present_info_asset_amount;

    /// <summary>
    /// メッセージ(配列)
	/// </summary>
	[HideInInspector]
    public string[] receive_present_info_message;

    /// <summary>
    /// ゲーム内名(配列)
	/// </summary>
	[HideInInspector]
    public string[] receive_present_info_sender_name;

    /// <summary>
    /// 送信日時(配列)
	/// </summary>
	[HideInInspector]
    public string[] receive_present_info_send_date;

    /// <summary>
    /// 有効期限(配列)
	/// </summary>
	[HideInInspector]
    public string[] receive_present_info_expire_date;

    /// <summary>
    /// 期限残り時間(配列)
	/// </summary>
	[HideInInspector]
    public long[] receive_present_info_expire_time;

    #endregion
	#region	プレゼント削除状態[present_remove_state]

	/// <summary>
    /// プレゼントユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] remove_present_uniq_id_list;

    #endregion
	#region	プレゼント受け取り件数[present_receive_count]

	/// <summary>
    /// 件数
	/// </summary>
	[HideInInspector]
    public long present_receive_count;

    #endregion
	#region	ログインボーナス類[login_bonus_info]

	/// <summary>
    /// ログインボーナスID(配列)
	/// </summary>
	[HideInInspector]
    public int[] login_bonus_info_login_bonus_id;

    /// <summary>
    /// 連続日数(配列)
	/// </summary>
	[HideInInspector]
    public int[] login_bonus_info_count_days;

    /// <summary>
    /// 連続日数(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] login_bonus_info_login_bonus_reward_info_day;

    /// <summary>
    /// 資産ID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] login_bonus_info_login_bonus_reward_info_asset_id;

    /// <summary>
    /// 資産タイプ(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][][] login_bonus_info_login_bonus_reward_info_asset_info_asset_type;

    /// <summary>
    /// 資産ID(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][][] login_bonus_info_login_bonus_reward_info_asset_info_asset_id;

    /// <summary>
    /// 資産レベル(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][][] login_bonus_info_login_bonus_reward_info_asset_info_level;

    /// <summary>
    /// 資産個数(三次元配列)
	/// </summary>
	[HideInInspector]
    public long[][][] login_bonus_info_login_bonus_reward_info_asset_info_amount;
    #endregion

	#region	プレイヤースキル情報

	/// <summary>
    /// プレイヤースキルユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] player_skill_info_player_skill_uniq_id;

    /// <summary>
    /// プレイヤースキルID(配列)
	/// </summary>
	[HideInInspector]
    public int[] player_skill_info_player_skill_id;

    /// <summary>
    /// レベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] player_skill_info_level;

    /// <summary>
    /// パラメータ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] player_skill_info_parameters;

    /// <summary>
    /// 評価(配列)
	/// </summary>
	[HideInInspector]
    public int[] player_skill_info_evaluation;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] player_skill_info_is_new;

    #endregion

    #region	プレイヤースキル情報(追加)

	/// <summary>
    /// プレイヤースキルユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_player_skill_info_player_skill_uniq_id;

    /// <summary>
    /// プレイヤースキルID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_player_skill_info_player_skill_id;

    /// <summary>
    /// レベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_player_skill_info_level;

    /// <summary>
    /// パラメータ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] add_player_skill_info_parameters;

    /// <summary>
    /// 評価(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_player_skill_info_evaluation;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_player_skill_info_is_new;

    #endregion

    #region	プレイヤースキル重複状況

	/// <summary>
    /// プレイヤースキルID(配列)
	/// </summary>
	[HideInInspector]
    public int[] duplicate_player_skill_id_list;

    /// <summary>
    /// プレイヤースキルユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] remove_player_skill_uniq_id_list;

    #endregion

	#region	プレイヤースキルレベル情報[player_skill_level_info]

	/// <summary>
    /// プレイヤースキルユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] player_skill_level_player_skill_uniq_id;

    /// <summary>
    /// レベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] player_skill_level_level;

    /// <summary>
    /// プレイヤースキルユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] player_skill_level_max_player_skill_uniq_id;

    /// <summary>
    /// レベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] player_skill_level_max_level;

    #endregion
	#region	ガチャポイント情報[gacha_point_info]

	/// <summary>
    /// ガチャポイントID(配列)
	/// </summary>
	[HideInInspector]
    public int[] gacha_point_info_gacha_point_id;

    /// <summary>
    /// ポイント(配列)
	/// </summary>
	[HideInInspector]
    public long[] gacha_point_info_point;

    /// <summary>
    /// ガチャポイントID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_gacha_point_info_gacha_point_id;

    /// <summary>
    /// ポイント(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_gacha_point_info_point;

    /// <summary>
    /// ガチャポイントID(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_gacha_point_info_gacha_point_id;

    /// <summary>
    /// ポイント(配列)
	/// </summary>
	[HideInInspector]
    public long[] update_gacha_point_info_point;

    #endregion
	#region	ガチャ交換所情報[gacha_point_exchange_info]

	/// <summary>
    /// ガチャポイント交換所ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] gacha_point_exchange_info_gacha_point_exchange_id;

    /// <summary>
    /// ポイント(配列)
	/// </summary>
	[HideInInspector]
    public long[] gacha_point_exchange_info_point;

    /// <summary>
    /// ガチャポイント交換所ラインナップユニークID(二次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] gacha_point_exchange_lineup_info_list_gacha_point_exchange_lineup_uniq_id;

    /// <summary>
    /// 資産タイプ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_point_exchange_lineup_info_list_asset_type;

    /// <summary>
    /// 資産ID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_point_exchange_lineup_info_list_asset_id;

    /// <summary>
    /// 資産レベル(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_point_exchange_lineup_info_list_level;

    /// <summary>
    /// 資産個数(二次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] gacha_point_exchange_lineup_info_list_amount;

    /// <summary>
    /// 値段(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_point_exchange_lineup_info_list_price;

    /// <summary>
    /// 交換済みフラグ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_point_exchange_lineup_info_list_exchanged_flag;

    #endregion
	#region	アバター画像パス[avatar_image_path_info]

	/// <summary>
    /// アバター画像直接リンクパス（フルサイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string avatar_image_path_full_1;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string avatar_image_path_full_2;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string avatar_image_path_full_3;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string avatar_image_path_duel_1;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string avatar_image_path_duel_2;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string avatar_image_path_duel_3;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string avatar_image_path_list_1;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string avatar_image_path_list_2;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string avatar_image_path_list_3;

    #endregion
	#region	アバター購入リスト情報[avatar_shop_product_info]

	/// <summary>
    /// アバターショップカテゴリ(配列)
	/// </summary>
	[HideInInspector]
    public int[] avatar_shop_product_info_avatar_shop_category;

    /// <summary>
    /// アバターパーツID(配列)
	/// </summary>
	[HideInInspector]
    public int[] avatar_shop_product_info_avatar_parts_id;

    /// <summary>
    /// 値段(配列)
	/// </summary>
	[HideInInspector]
    public int[] avatar_shop_product_info_price;

    /// <summary>
    /// 販売制限個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] avatar_shop_product_info_sell_limit_amount;

    /// <summary>
    /// 販売済み個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] avatar_shop_product_info_sold_amount;

    #endregion
	#region	バトル実行情報[battle_execute_info]

	/// <summary>
    /// バトルユニークID
	/// </summary>
	[HideInInspector]
    public long battle_execute_info_battle_uniq_id;

    #endregion
	#region	バトル終了情報[battle_end_info]

	/// <summary>
    /// HPスコア
	/// </summary>
	[HideInInspector]
    public long battle_end_info_hp_score;

    /// <summary>
    /// ダメージスコア
	/// </summary>
	[HideInInspector]
    public long battle_end_info_damage_score;

    /// <summary>
    /// APスコア
	/// </summary>
	[HideInInspector]
    public long battle_end_info_ap_score;

    /// <summary>
    /// SP勝利スコア
	/// </summary>
	[HideInInspector]
    public long battle_end_info_sp_win_score;

    /// <summary>
    /// 先行スコア
	/// </summary>
	[HideInInspector]
    public long battle_end_info_first_score;

    /// <summary>
    /// 攻撃スコア
	/// </summary>
	[HideInInspector]
    public long battle_end_info_attack_score;

    /// <summary>
    /// クリティカルスコア
	/// </summary>
	[HideInInspector]
    public long battle_end_info_critical_score;

    /// <summary>
    /// ターンスコア
	/// </summary>
	[HideInInspector]
    public long battle_end_info_turn_score;

    /// <summary>
    /// スコア称号コード
	/// </summary>
	[HideInInspector]
    public int battle_end_info_score_rank;

    /// <summary>
    /// ソウルカード状態
	/// </summary>
	[HideInInspector]
    public int battle_end_info_soul_status;

    /// <summary>
    /// ソウルカード数
	/// </summary>
	[HideInInspector]
    public int battle_end_info_number_of_souls;

    /// <summary>
    /// ソウルカードラインナップURL
	/// </summary>
	[HideInInspector]
    public string battle_end_info_gacha_lineup_url;

    #endregion
	#region	ガチャ情報

	/// <summary>
    /// ガチャID(配列)
	/// </summary>
	[HideInInspector]
    public int[] gacha_info_gacha_id;

    /// <summary>
    /// シリーズID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_series_info_series_id;

    /// <summary>
    /// 金額(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_series_info_price;

    /// <summary>
    /// 有償コインフラグ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_series_info_paid_coin_flag;

    /// <summary>
    /// 当選数(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_series_info_number_of_assets;

    /// <summary>
    /// 確定条件資産枚数(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_series_info_commit_asset_amount;

    /// <summary>
    /// 進化素材個数(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_series_info_evolute_item_amount;

    /// <summary>
    /// ループ数(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_series_info_loops;

    /// <summary>
    /// ステップ数(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_series_info_steps;

    /// <summary>
    /// ガチャチケット使用可能フラグ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_series_info_ticket_execute_flag;

    /// <summary>
    /// 回復チケット使用可能フラグ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_series_info_recovery_ticket_execute_flag;

    /// <summary>
    /// 現在ステップ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_series_info_current_count;

    /// <summary>
    /// 通算ステップ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_series_info_total_count;

    /// <summary>
    /// 最終ステップ終了フラグ
	/// </summary>
	[HideInInspector]
    public int[][] gacha_series_info_step_end_flag;

    /// <summary>
    /// 当日初回使用前ステップリセットフラグ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] gacha_series_info_daily_reset_steps_flag;

    /// <summary>
    /// ガチャラインナップURL(配列)
	/// </summary>
	[HideInInspector]
    public string[] gacha_info_gacha_lineup_url;

    /// <summary>
    /// ガチャバナーURL(配列)
	/// </summary>
	[HideInInspector]
    public string[] gacha_info_gacha_banner_url;

    #endregion
	#region	ガチャチケット情報

	/// <summary>
    /// ガチャチケットユニークID
	/// </summary>
	[HideInInspector]
    public long gacha_ticket_item_info_item_uniq_id;

    /// <summary>
    /// ガチャチケットID
	/// </summary>
	[HideInInspector]
    public int gacha_ticket_item_info_item_id;

    /// <summary>
    /// ガチャチケット保持数
	/// </summary>
	[HideInInspector]
    public long gacha_ticket_item_info_amount;

    /// <summary>
    /// 未見フラグ
	/// </summary>
	[HideInInspector]
    public int gacha_ticket_item_info_is_new;

    #endregion
	#region	進化素材変換情報

	/// <summary>
    /// 当日日付ID
	/// </summary>
	[HideInInspector]
    public int evolute_item_exchange_info_date_id;

    /// <summary>
    /// 当日リセット回数
	/// </summary>
	[HideInInspector]
    public long evolute_item_exchange_info_reset_count;

    /// <summary>
    /// 当日リセット金額
	/// </summary>
	[HideInInspector]
    public int evolute_item_exchange_info_reset_price;

    /// <summary>
    /// 進化素材ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] evolute_item_exchange_info_evolute_item_info_item_id;

    /// <summary>
    /// レアリティ(配列)
	/// </summary>
	[HideInInspector]
    public int[] evolute_item_exchange_info_evolute_item_info_rarity;

    /// <summary>
    /// 必要ポイント(配列)
	/// </summary>
	[HideInInspector]
    public long[] evolute_item_exchange_info_evolute_item_info_require_point;

    /// <summary>
    /// 交換個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] evolute_item_exchange_info_evolute_item_info_exchange_amount;

    /// <summary>
    /// 交換済みフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] evolute_item_exchange_info_evolute_item_info_is_exchanged;

    #endregion
	#region	プレイヤー概要情報

	/// <summary>
    /// native_user_id
	/// </summary>
	[HideInInspector]
    public long player_summary_info_native_user_id;

    /// <summary>
    /// プレイヤーID
	/// </summary>
	[HideInInspector]
    public string player_summary_info_player_id;

    /// <summary>
    /// プレイヤー名
	/// </summary>
	[HideInInspector]
    public string player_summary_info_name;

    /// <summary>
    /// プレイヤーレベル
	/// </summary>
	[HideInInspector]
    public int player_summary_info_level;

    /// <summary>
    /// 最大レベルアップフラグ
	/// </summary>
	[HideInInspector]
    public int player_summary_info_is_level_plus;

    /// <summary>
    /// 称号ID
	/// </summary>
	[HideInInspector]
    public int player_summary_info_title_id;

    /// <summary>
    /// アバターパーツID(配列)
	/// </summary>
	[HideInInspector]
    public int[] player_summary_info_avatar_parts_id_list;

    /// <summary>
    /// NPCフラグ
	/// </summary>
	[HideInInspector]
    public int player_summary_info_is_npc;

    /// <summary>
    /// 最終プレイ時間
	/// </summary>
	[HideInInspector]
    public string player_summary_info_last_play_time;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string player_summary_info_avatar_image_path_info_avatar_image_path_full_1;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string player_summary_info_avatar_image_path_info_avatar_image_path_full_2;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string player_summary_info_avatar_image_path_info_avatar_image_path_full_3;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string player_summary_info_avatar_image_path_info_avatar_image_path_duel_1;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string player_summary_info_avatar_image_path_info_avatar_image_path_duel_2;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string player_summary_info_avatar_image_path_info_avatar_image_path_duel_3;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string player_summary_info_avatar_image_path_info_avatar_image_path_list_1;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string player_summary_info_avatar_image_path_info_avatar_image_path_list_2;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string player_summary_info_avatar_image_path_info_avatar_image_path_list_3;

    #endregion
	#region	対戦相手プレイヤー戦績情報

	/// <summary>
    /// native_user_id
	/// </summary>
	[HideInInspector]
    public long battle_player_result_native_user_id;

    /// <summary>
    /// 総合スコア
	/// </summary>
	[HideInInspector]
    public long battle_player_result_score;

    /// <summary>
    /// 総合勝利数
	/// </summary>
	[HideInInspector]
    public long battle_player_result_win;

    /// <summary>
    /// 総合敗北数
	/// </summary>
	[HideInInspector]
    public long battle_player_result_lose;

    /// <summary>
    /// 総合対戦数
	/// </summary>
	[HideInInspector]
    public long battle_player_result_match;

    #endregion

	#region	対戦ユニット情報[battle_unit_info]

	/// <summary>
    /// ユニットユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_unit_info_unit_uniq_id;

    /// <summary>
    /// ユニットID(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_unit_info_unit_id;

    /// <summary>
    /// ユニットレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_unit_info_level;

    /// <summary>
    /// レアリティ(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_unit_info_rarity;

    /// <summary>
    /// 属性ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_unit_info_attr_id;

    /// <summary>
    /// 種族ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_unit_info_race_id;

    /// <summary>
    /// レベル上げるタイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_unit_info_level_up_type;

    /// <summary>
    /// AP(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_unit_info_ap;

    /// <summary>
    /// HP(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_unit_info_hp;

    /// <summary>
    /// 初期前方ATP(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_unit_info_front_atp;

    /// <summary>
    /// 初期後方ATP(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_unit_info_rear_atp;

    /// <summary>
    /// 素早さ(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_unit_info_agility;

    #endregion

	#region	対戦SP情報[battle_sp_info]

	/// <summary>
    /// SPユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_sp_info_sp_uniq_id;

    /// <summary>
    /// SPID(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_sp_info_sp_id;

    /// <summary>
    /// SPレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_sp_info_level;

    /// <summary>
    /// レアリティ(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_sp_info_rarity;

    #endregion

	#region	対戦ブースター情報[battle_booster_info]

	/// <summary>
    /// ブースターユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_booster_info_booster_uniq_id;

    /// <summary>
    /// ブースターID(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_booster_info_booster_id;

    /// <summary>
    /// ブースター所持個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_booster_info_amount;

    #endregion

	#region	対戦プレイヤースキル情報[battle_player_skill_info]

	/// <summary>
    /// プレイヤースキルユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_player_skill_info_player_skill_uniq_id;

    /// <summary>
    /// プレイヤースキルID(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_player_skill_info_player_skill_id;

    /// <summary>
    /// パラメータ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_player_skill_info_parameters;

    /// <summary>
    /// 評価(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_player_skill_info_evaluation;

    /// <summary>
    /// レベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_player_skill_info_level;

    #endregion

	#region	対戦プレイヤーデータ情報[battle_player_data]

	/// <summary>
    /// ソウルカードラインナップURL
	/// </summary>
	[HideInInspector]
    public string battle_player_data_use_soul_card_lineup_url;

    #endregion

	#region	対戦履歴情報

	/// <summary>
    /// バトルユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_history_info_list_battle_uniq_id;

    /// <summary>
    /// バトル履歴結果情報バトル結果(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_history_info_list_battle_history_result_info_battle_result;

    /// <summary>
    /// バトル履歴結果情報HPスコア(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_history_info_list_battle_history_result_info_hp;

    /// <summary>
    /// バトル履歴結果情報ダメージスコア(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_history_info_list_battle_history_result_info_damage;

    /// <summary>
    /// バトル履歴結果情報APスコア(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_history_info_list_battle_history_result_info_ap;

    /// <summary>
    /// バトル履歴結果情報SP勝利スコア(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_history_info_list_battle_history_result_info_sp_win;

    /// <summary>
    /// バトル履歴結果情報先行スコア(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_history_info_list_battle_history_result_info_first;

    /// <summary>
    /// バトル履歴結果情報攻撃スコア(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_history_info_list_battle_history_result_info_attack;

    /// <summary>
    /// バトル履歴結果情報クリティカルスコア(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_history_info_list_battle_history_result_info_critical;

    /// <summary>
    /// バトル履歴結果情報ターンスコア(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_history_info_list_battle_history_result_info_turn;

    /// <summary>
    /// プレイヤー概要情報native_user_id(配列)
	/// </summary>
	[HideInInspector]
    public long[] battle_history_info_list_matching_battle_player_info_native_user_id;

    /// <summary>
    /// プレイヤー概要情報プレイヤーID(配列)
	/// </summary>
	[HideInInspector]
    public string[] battle_history_info_list_matching_battle_player_info_player_id;

    /// <summary>
    /// プレイヤー概要情報プレイヤー名(配列)
	/// </summary>
	[HideInInspector]
    public string[] battle_history_info_list_matching_battle_player_info_name;

    /// <summary>
    /// プレイヤー概要情報プレイヤーレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_history_info_list_matching_battle_player_info_level;

    /// <summary>
    /// プレイヤー概要情報最大レベルアップフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_history_info_list_matching_battle_player_info_is_level_plus;

    /// <summary>
    /// プレイヤー概要情報称号ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_history_info_list_matching_battle_player_info_title_id;

    /// <summary>
    /// プレイヤー概要情報アバターパーツID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_player_info_avatar_parts_id_list;

    /// <summary>
    /// プレイヤー概要情報NPCフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] battle_history_info_list_matching_battle_player_info_is_npc;

    /// <summary>
    /// プレイヤー概要情報最終プレイ時間(配列)
	/// </summary>
	[HideInInspector]
    public string[] battle_history_info_list_matching_battle_player_info_last_play_time;

    /// <summary>
    /// バトル履歴デッキ情報バトルユニット情報ユニットユニークID(三次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] battle_history_info_list_battle_history_deck_info_battle_unit_info_list_unit_uniq_id;

    /// <summary>
    /// バトル履歴デッキ情報バトルユニット情報ユニットID(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_unit_info_list_unit_id;

    /// <summary>
    /// バトル履歴デッキ情報バトルユニット情報ユニットレベル(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_unit_info_list_level;

    /// <summary>
    /// バトル履歴デッキ情報バトルユニット情報レアリティ(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_unit_info_list_rarity;

    /// <summary>
    /// バトル履歴デッキ情報バトルユニット情報属性ID(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_unit_info_list_attr_id;

    /// <summary>
    /// バトル履歴デッキ情報バトルユニット情報種族ID(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_unit_info_list_race_id;

    /// <summary>
    /// バトル履歴デッキ情報バトルユニット情報レベル上げるタイプ(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_unit_info_list_level_up_type;

    /// <summary>
    /// バトル履歴デッキ情報バトルユニット情報AP(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_unit_info_list_ap;

    /// <summary>
    /// バトル履歴デッキ情報バトルユニット情報HP(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_unit_info_list_hp;

    /// <summary>
    /// バトル履歴デッキ情報バトルユニット情報初期前方ATP(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_unit_info_list_front_atp;

    /// <summary>
    /// バトル履歴デッキ情報バトルユニット情報初期後方ATP(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_unit_info_list_rear_atp;

    /// <summary>
    /// バトル履歴デッキ情報バトルユニット情報素早さ(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_unit_info_list_agility;

    /// <summary>
    /// バトル履歴デッキ情報バトルSP情報SPユニークID(三次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] battle_history_info_list_battle_history_deck_info_battle_sp_info_list_sp_uniq_id;

    /// <summary>
    /// バトル履歴デッキ情報バトルSP情報SPID(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_sp_info_list_sp_id;

    /// <summary>
    /// バトル履歴デッキ情報バトルSP情報SPレベル(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_sp_info_list_level;

    /// <summary>
    /// バトル履歴デッキ情報バトルSP情報レアリティ(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_sp_info_list_rarity;

    /// <summary>
    /// バトル履歴デッキ情報バトルブースター情報ブースターユニークID(三次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] battle_history_info_list_battle_history_deck_info_battle_booster_info_list_booster_uniq_id;

    /// <summary>
    /// バトル履歴デッキ情報バトルブースター情報ブースターID(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_booster_info_list_booster_id;

    /// <summary>
    /// バトル履歴デッキ情報バトルブースター情報ブースター所持個数(三次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] battle_history_info_list_battle_history_deck_info_battle_booster_info_list_amount;

    /// <summary>
    /// バトル履歴デッキ情報バトルプレイヤースキル情報プレイヤースキルユニークID(三次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_player_skill_uniq_id;

    /// <summary>
    /// バトル履歴デッキ情報バトルプレイヤースキル情報プレイヤースキルID(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_player_skill_id;

    /// <summary>
    /// バトル履歴デッキ情報バトルプレイヤースキル情報パラメータ(四次元配列)
	/// </summary>
	[HideInInspector]
    public int[][][] battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_parameters;

    /// <summary>
    /// バトル履歴デッキ情報バトルプレイヤースキル情報評価(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_evaluation;

    /// <summary>
    /// バトル履歴デッキ情報バトルプレイヤースキル情報レベル(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_level;

    /// <summary>
    /// マッチングデッキ情報バトルユニット情報ユニットユニークID(三次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_unit_uniq_id;

    /// <summary>
    /// マッチングデッキ情報バトルユニット情報ユニットID(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_unit_id;

    /// <summary>
    /// マッチングデッキ情報バトルユニット情報ユニットレベル(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_level;

    /// <summary>
    /// マッチングデッキ情報バトルユニット情報レアリティ(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_rarity;

    /// <summary>
    /// マッチングデッキ情報バトルユニット情報属性ID(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_attr_id;

    /// <summary>
    /// マッチングデッキ情報バトルユニット情報種族ID(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_race_id;

    /// <summary>
    /// マッチングデッキ情報バトルユニット情報レベル上げるタイプ(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_level_up_type;

    /// <summary>
    /// マッチングデッキ情報バトルユニット情報AP(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_ap;

    /// <summary>
    /// マッチングデッキ情報バトルユニット情報HP(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_hp;

    /// <summary>
    /// マッチングデッキ情報バトルユニット情報初期前方ATP(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_front_atp;

    /// <summary>
    /// マッチングデッキ情報バトルユニット情報初期後方ATP(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_rear_atp;

    /// <summary>
    /// マッチングデッキ情報バトルユニット情報素早さ(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_agility;

    /// <summary>
    /// マッチングデッキ情報バトルSP情報SPユニークID(三次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_sp_uniq_id;

    /// <summary>
    /// マッチングデッキ情報バトルSP情報SPID(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_sp_id;

    /// <summary>
    /// マッチングデッキ情報バトルSP情報SPレベル(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_level;

    /// <summary>
    /// マッチングデッキ情報バトルSP情報レアリティ(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_rarity;

    /// <summary>
    /// マッチングデッキ情報バトルブースター情報ブースターユニークID(三次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] battle_history_info_list_matching_battle_history_deck_info_battle_booster_info_list_booster_uniq_id;

    /// <summary>
    /// マッチングデッキ情報バトルブースター情報ブースターID(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_booster_info_list_booster_id;

    /// <summary>
    /// マッチングデッキ情報バトルブースター情報ブースター所持個数(三次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] battle_history_info_list_matching_battle_history_deck_info_battle_booster_info_list_amount;

    /// <summary>
    /// マッチングデッキ情報バトルプレイヤースキル情報プレイヤースキルユニークID(三次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_player_skill_uniq_id;

    /// <summary>
    /// マッチングデッキ情報バトルプレイヤースキル情報プレイヤースキルID(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_player_skill_id;

    /// <summary>
    /// マッチングデッキ情報バトルプレイヤースキル情報パラメータ(四次元配列)
	/// </summary>
	[HideInInspector]
    public int[][][] battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_parameters;

    /// <summary>
    /// マッチングデッキ情報バトルプレイヤースキル情報評価(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_evaluation;

    /// <summary>
    /// マッチングデッキ情報バトルプレイヤースキル情報レベル(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_level;

    #endregion
	#region	ハイスコアランキング更新スコア情報[ranking_high_score_update_info]

	/// <summary>
    /// ランキング期間種別(配列)
	/// </summary>
	[HideInInspector]
    public int[] ranking_high_score_update_info_ranking_period_type;

    /// <summary>
    /// ランキングID(配列)
	/// </summary>
	[HideInInspector]
    public int[] ranking_high_score_update_info_ranking_id;

    /// <summary>
    /// スコア(配列)
	/// </summary>
	[HideInInspector]
    public long[] ranking_high_score_update_info_score;

    #endregion
	#region	ハイスコアランキング情報

	/// <summary>
    /// ランキングID
	/// </summary>
	[HideInInspector]
    public int ranking_high_score_info_ranking_id;

    /// <summary>
    /// 自身のランク
	/// </summary>
	[HideInInspector]
    public int ranking_high_score_info_my_rank;

    /// <summary>
    /// 自身のハイスコア
	/// </summary>
	[HideInInspector]
    public long ranking_high_score_info_my_score;

    /// <summary>
    /// デイリー自身のハイスコア
	/// </summary>
	[HideInInspector]
    public long ranking_high_score_info_my_high_score_1;

    /// <summary>
    /// ウィークリー自身のハイスコア
	/// </summary>
	[HideInInspector]
    public long ranking_high_score_info_my_high_score_2;

    /// <summary>
    /// マンスリー自身のハイスコア
	/// </summary>
	[HideInInspector]
    public long ranking_high_score_info_my_high_score_3;

    /// <summary>
    /// スペーススターとの差分
	/// </summary>
	[HideInInspector]
    public long ranking_high_score_info_diff_score;

    /// <summary>
    /// ハイスコアランキング説明画像URL
	/// </summary>
	[HideInInspector]
    public string ranking_high_score_info_ranking_high_score_explain_image_url;

    /// <summary>
    /// ハイスコアランキング報酬一覧URL
	/// </summary>
	[HideInInspector]
    public string ranking_high_score_info_ranking_high_score_reward_list_url;

    /// <summary>
    /// native_user_id(配列)
	/// </summary>
	[HideInInspector]
    public long[] ranking_high_score_info_native_user_id;

    /// <summary>
    /// プレイヤーID(配列)
	/// </summary>
	[HideInInspector]
    public string[] ranking_high_score_info_player_id;

    /// <summary>
    /// プレイヤー名(配列)
	/// </summary>
	[HideInInspector]
    public string[] ranking_high_score_info_name;

    /// <summary>
    /// プレイヤーレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] ranking_high_score_info_level;

    /// <summary>
    /// 最大レベルアップフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] ranking_high_score_info_is_level_plus;

    /// <summary>
    /// 称号ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] ranking_high_score_info_title_id;

    /// <summary>
    /// アバターパーツID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_avatar_parts_id_list;

    /// <summary>
    /// NPCフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] ranking_high_score_info_is_npc;

    /// <summary>
    /// 最終プレイ時間(配列)
	/// </summary>
	[HideInInspector]
    public string[] ranking_high_score_info_last_play_time;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ1枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] ranking_high_score_info_avatar_image_path_info_avatar_image_path_full_1;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ2枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] ranking_high_score_info_avatar_image_path_info_avatar_image_path_full_2;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ3枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] ranking_high_score_info_avatar_image_path_info_avatar_image_path_full_3;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ1枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] ranking_high_score_info_avatar_image_path_info_avatar_image_path_duel_1;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ2枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] ranking_high_score_info_avatar_image_path_info_avatar_image_path_duel_2;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ3枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] ranking_high_score_info_avatar_image_path_info_avatar_image_path_duel_3;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ1枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] ranking_high_score_info_avatar_image_path_info_avatar_image_path_list_1;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ2枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] ranking_high_score_info_avatar_image_path_info_avatar_image_path_list_2;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ3枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] ranking_high_score_info_avatar_image_path_info_avatar_image_path_list_3;

    /// <summary>
    /// スコア(配列)
	/// </summary>
	[HideInInspector]
    public long[] ranking_high_score_info_score;

    /// <summary>
    /// ランク(配列)
	/// </summary>
	[HideInInspector]
    public int[] ranking_high_score_info_rank;

    /// <summary>
    /// バトルユニット情報ユニットユニークID(二次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] ranking_high_score_info_battle_unit_info_unit_uniq_id;

    /// <summary>
    /// バトルユニット情報ユニットID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_unit_info_unit_id;

    /// <summary>
    /// バトルユニット情報ユニットレベル(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_unit_info_level;

    /// <summary>
    /// バトルユニット情報レアリティ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_unit_info_rarity;

    /// <summary>
    /// バトルユニット情報属性ID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_unit_info_attr_id;

    /// <summary>
    /// バトルユニット情報種族ID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_unit_info_race_id;

    /// <summary>
    /// バトルユニット情報レベル上げるタイプ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_unit_info_level_up_type;

    /// <summary>
    /// バトルユニット情報AP(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_unit_info_ap;

    /// <summary>
    /// バトルユニット情報HP(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_unit_info_hp;

    /// <summary>
    /// バトルユニット情報初期前方ATP(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_unit_info_front_atp;

    /// <summary>
    /// バトルユニット情報初期後方ATP(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_unit_info_rear_atp;

    /// <summary>
    /// バトルユニット情報素早さ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_unit_info_agility;

    /// <summary>
    /// バトルSP情報SPユニークID(二次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] ranking_high_score_info_battle_sp_info_sp_uniq_id;

    /// <summary>
    /// バトルSP情報SPID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_sp_info_sp_id;

    /// <summary>
    /// バトルSP情報SPレベル(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_sp_info_level;

    /// <summary>
    /// バトルSP情報レアリティ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_sp_info_rarity;

    /// <summary>
    /// バトルブースター情報ブースターユニークID(二次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] ranking_high_score_info_battle_booster_info_booster_uniq_id;

    /// <summary>
    /// バトルブースター情報ブースターID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_booster_info_booster_id;

    /// <summary>
    /// バトルブースター情報ブースター所持個数(二次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] ranking_high_score_info_battle_booster_info_amount;

    /// <summary>
    /// バトルプレイヤースキル情報プレイヤースキルユニークID(二次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] ranking_high_score_info_battle_player_skill_info_player_skill_uniq_id;

    /// <summary>
    /// バトルプレイヤースキル情報プレイヤースキルID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_player_skill_info_player_skill_id;

    /// <summary>
    /// バトルプレイヤースキル情報パラメータ(三次元配列)
	/// </summary>
	[HideInInspector]
    public int[][][] ranking_high_score_info_battle_player_skill_info_parameters;

    /// <summary>
    /// バトルプレイヤースキル情報評価(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_player_skill_info_evaluation;

    /// <summary>
    /// バトルプレイヤースキル情報レベル(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] ranking_high_score_info_battle_player_skill_info_level;

    #endregion
	#region	ユニット使用数ランキング

	/// <summary>
    /// ランキングID
	/// </summary>
	[HideInInspector]
    public int ranking_user_use_unit_info_ranking_id;

    /// <summary>
    /// ユニットID(配列)
	/// </summary>
	[HideInInspector]
    public int[] ranking_user_use_unit_info_unit_id;

    /// <summary>
    /// 使用数(配列)
	/// </summary>
	[HideInInspector]
    public long[] ranking_user_use_unit_info_number_of_use;

    /// <summary>
    /// 使用率(配列)
	/// </summary>
	[HideInInspector]
    public double[] ranking_user_use_unit_info_ratio_of_use;

    /// <summary>
    /// ランク(配列)
	/// </summary>
	[HideInInspector]
    public int[] ranking_user_use_unit_info_rank;

    #endregion
	#region	ユニット使用数ランキング

	/// <summary>
    /// ランキングID
	/// </summary>
	[HideInInspector]
    public int ranking_use_unit_info_ranking_id;

    /// <summary>
    /// ユニットID(配列)
	/// </summary>
	[HideInInspector]
    public int[] ranking_use_unit_info_unit_id;

    /// <summary>
    /// 使用数(配列)
	/// </summary>
	[HideInInspector]
    public long[] ranking_use_unit_info_number_of_use;

    /// <summary>
    /// 使用率(配列)
	/// </summary>
	[HideInInspector]
    public double[] ranking_use_unit_info_ratio_of_use;

    /// <summary>
    /// ランク(配列)
	/// </summary>
	[HideInInspector]
    public int[] ranking_use_unit_info_rank;

    #endregion
	#region	ランク情報

	/// <summary>
    /// ランキング期間種別(配列)
	/// </summary>
	[HideInInspector]
    public int[] ranking_high_score_rank_info_ranking_period_type;

    /// <summary>
    /// ランキングID(配列)
	/// </summary>
	[HideInInspector]
    public int[] ranking_high_score_rank_info_ranking_id;

    /// <summary>
    /// ランク(配列)
	/// </summary>
	[HideInInspector]
    public int[] ranking_high_score_rank_info_rank;

    #endregion

	#region	ストーリー章情報

	/// <summary>
    /// チャプターID(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_chapter_info_chapter_id;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_chapter_info_is_new;

    /// <summary>
    /// チャプター種類(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_chapter_info_chapter_type;

    /// <summary>
    /// 解説ページ表示フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_chapter_info_is_explain_page;

    /// <summary>
    /// 解説ページURL(配列)
	/// </summary>
	[HideInInspector]
    public string[] story_chapter_info_explain_page_url;

    #endregion
	#region	ストーリー章情報(追加)[add_story_chapter_info]

	/// <summary>
    /// チャプターID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_chapter_info_chapter_id;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_chapter_info_is_new;

    /// <summary>
    /// チャプター種類(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_chapter_info_chapter_type;

    /// <summary>
    /// 解説ページ表示フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_chapter_info_is_explain_page;

    /// <summary>
    /// 解説ページURL(配列)
	/// </summary>
	[HideInInspector]
    public string[] add_story_chapter_info_explain_page_url;

    #endregion
	#region	ストーリー章情報(更新)[update_story_chapter_info]

	/// <summary>
    /// チャプターID(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_chapter_info_chapter_id;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_chapter_info_is_new;

    /// <summary>
    /// チャプター種類(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_chapter_info_chapter_type;

    /// <summary>
    /// 解説ページ表示フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_chapter_info_is_explain_page;

    /// <summary>
    /// 解説ページURL(配列)
	/// </summary>
	[HideInInspector]
    public string[] update_story_chapter_info_explain_page_url;

    #endregion
	#region	ストーリーセクション情報[story_section_info]

	/// <summary>
    /// チャプターID(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_section_info_chapter_id;

    /// <summary>
    /// セクションID(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_section_info_section_id;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_section_info_is_new;

    /// <summary>
    /// クリアフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_section_info_is_cleared;

    #endregion
	#region	ストーリーセクション情報(追加)[add_story_section_info]

	/// <summary>
    /// チャプターID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_section_info_chapter_id;

    /// <summary>
    /// セクションID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_section_info_section_id;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_section_info_is_new;

    /// <summary>
    /// クリアフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_section_info_is_cleared;

    #endregion
	#region	ストーリーセクション情報(更新)[update_story_section_info]

	/// <summary>
    /// チャプターID(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_section_info_chapter_id;

    /// <summary>
    /// セクションID(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_section_info_section_id;

    /// <summary>
    /// 未見フラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_section_info_is_new;

    /// <summary>
    /// クリアフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_section_info_is_cleared;

    #endregion
	#region	ストーリー場所イベント情報[story_paragraph_info]

	/// <summary>
    /// チャプターID(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_paragraph_info_chapter_id;

    /// <summary>
    /// セクションID(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_paragraph_info_section_id;

    /// <summary>
    /// 場所イベントID(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_paragraph_info_paragraph_id;

    /// <summary>
    /// 場所イベントタイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_paragraph_info_paragraph_type;

    /// <summary>
    /// 場所イベント状態(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_paragraph_info_paragraph_status;

    /// <summary>
    /// クリア回数(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_paragraph_info_number_of_clear;

    /// <summary>
    /// NPCID(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_paragraph_info_npc_id;

    /// <summary>
    /// NPCレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_paragraph_info_npc_level;

    /// <summary>
    /// 資産タイプ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] story_paragraph_info_asset_info_asset_type;

    /// <summary>
    /// 資産ID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] story_paragraph_info_asset_info_asset_id;

    /// <summary>
    /// 資産レベル(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] story_paragraph_info_asset_info_level;

    /// <summary>
    /// 資産個数(二次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] story_paragraph_info_asset_info_amount;

    /// <summary>
    /// 編成ラインナップURL(配列)
	/// </summary>
	[HideInInspector]
    public string[] story_paragraph_info_lineup_url;

    /// <summary>
    /// スコア称号コード(配列)
	/// </summary>
	[HideInInspector]
    public int[] story_paragraph_info_score_rank;

    #endregion
	#region	ストーリー場所イベント情報(追加)[add_story_paragraph_info]

	/// <summary>
    /// チャプターID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_paragraph_info_chapter_id;

    /// <summary>
    /// セクションID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_paragraph_info_section_id;

    /// <summary>
    /// 場所イベントID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_paragraph_info_paragraph_id;

    /// <summary>
    /// 場所イベントタイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_paragraph_info_paragraph_type;

    /// <summary>
    /// 場所イベント状態(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_paragraph_info_paragraph_status;

    /// <summary>
    /// クリア回数(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_paragraph_info_number_of_clear;

    /// <summary>
    /// NPCID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_paragraph_info_npc_id;

    /// <summary>
    /// NPCレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_paragraph_info_npc_level;

    /// <summary>
    /// 資産タイプ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] add_story_paragraph_info_asset_info_asset_type;

    /// <summary>
    /// 資産ID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] add_story_paragraph_info_asset_info_asset_id;

    /// <summary>
    /// 資産レベル(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] add_story_paragraph_info_asset_info_level;

    /// <summary>
    /// 資産個数(二次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] add_story_paragraph_info_asset_info_amount;

    /// <summary>
    /// 編成ラインナップURL(配列)
	/// </summary>
	[HideInInspector]
    public string[] add_story_paragraph_info_lineup_url;

    /// <summary>
    /// スコア称号コード(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_story_paragraph_info_score_rank;

    #endregion
	#region	ストーリー場所イベント情報(更新)[update_story_paragraph_info]

	/// <summary>
    /// チャプターID(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_paragraph_info_chapter_id;

    /// <summary>
    /// セクションID(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_paragraph_info_section_id;

    /// <summary>
    /// 場所イベントID(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_paragraph_info_paragraph_id;

    /// <summary>
    /// 場所イベントタイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_paragraph_info_paragraph_type;

    /// <summary>
    /// 場所イベント状態(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_paragraph_info_paragraph_status;

    /// <summary>
    /// クリア回数(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_paragraph_info_number_of_clear;

    /// <summary>
    /// NPCID(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_paragraph_info_npc_id;

    /// <summary>
    /// NPCレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_paragraph_info_npc_level;

    /// <summary>
    /// 資産タイプ(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] update_story_paragraph_info_asset_info_asset_type;

    /// <summary>
    /// 資産ID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] update_story_paragraph_info_asset_info_asset_id;

    /// <summary>
    /// 資産レベル(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] update_story_paragraph_info_asset_info_level;

    /// <summary>
    /// 資産個数(二次元配列)
	/// </summary>
	[HideInInspector]
    public long[][] update_story_paragraph_info_asset_info_amount;

    /// <summary>
    /// 編成ラインナップURL(配列)
	/// </summary>
	[HideInInspector]
    public string[] update_story_paragraph_info_lineup_url;

    /// <summary>
    /// スコア称号コード(配列)
	/// </summary>
	[HideInInspector]
    public int[] update_story_paragraph_info_score_rank;

	#endregion
	#region	ホーム情報

	#region	探索処理システム

	#region	探索結果情報

	/// <summary>
    /// 分析受け取り件数
	/// </summary>
	[HideInInspector]
    public int analyze_receive_count;

    #endregion

	#region	探索枠情報

	/// <summary>
    /// 分析探索枠
	/// </summary>
	[HideInInspector]
    public long analyze_search_count;

    #endregion

	#region	エンカウント情報

	/// <summary>
    /// エンカウント数
	/// </summary>
	[HideInInspector]
    public int analyze_encount_count;

    #endregion
    #endregion
    #endregion

	#region	フレンド情報

	#region	フレンド概要情報

	#region	承認済みフレンド概要情報一覧

	/// <summary>
    /// native_user_id
	/// </summary>
	[HideInInspector]
    public long[] friend_info_player_summary_info_native_user_id;

    /// <summary>
    /// プレイヤーID
	/// </summary>
	[HideInInspector]
    public string[] friend_info_player_summary_info_player_id;

    /// <summary>
    /// プレイヤー名
	/// </summary>
	[HideInInspector]
    public string[] friend_info_player_summary_info_name;

    /// <summary>
    /// プレイヤーレベル
	/// </summary>
	[HideInInspector]
    public int[] friend_info_player_summary_info_level;

    /// <summary>
    /// 最大レベルアップフラグ
	/// </summary>
	[HideInInspector]
    public int[] friend_info_player_summary_info_is_level_plus;

    /// <summary>
    /// 称号ID
	/// </summary>
	[HideInInspector]
    public int[] friend_info_player_summary_info_title_id;

    /// <summary>
    /// アバターパーツID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] friend_info_player_summary_info_avatar_parts_id_list;

    /// <summary>
    /// NPCフラグ
	/// </summary>
	[HideInInspector]
    public int[] friend_info_player_summary_info_is_npc;

    /// <summary>
    /// 最終プレイ時間
	/// </summary>
	[HideInInspector]
    public string[] friend_info_player_summary_info_last_play_time;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string[] friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_1;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string[] friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_2;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string[] friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_3;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string[] friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string[] friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string[] friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string[] friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_1;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string[] friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_2;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string[] friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_3;

    #endregion

	#region	フレンド状態

	/// <summary>
    /// フレンド状態(配列)
	/// </summary>
	[HideInInspector]
    public int[] friend_info_friend_status;

    #endregion
	#region	フレンドからの申請作成日時

	/// <summary>
    /// 申請作成日時(配列)
	/// </summary>
	[HideInInspector]
    public string[] friend_info_create_date;

    #endregion

	#region	承認待ちフレンド概要情報一覧

	/// <summary>
    /// native_user_id
	/// </summary>
	[HideInInspector]
    public long[] request_friend_info_player_summary_info_native_user_id;

    /// <summary>
    /// プレイヤーID
	/// </summary>
	[HideInInspector]
    public string[] request_friend_info_player_summary_info_player_id;

    /// <summary>
    /// プレイヤー名
	/// </summary>
	[HideInInspector]
    public string[] request_friend_info_player_summary_info_name;

    /// <summary>
    /// プレイヤーレベル
	/// </summary>
	[HideInInspector]
    public int[] request_friend_info_player_summary_info_level;

    /// <summary>
    /// 最大レベルアップフラグ
	/// </summary>
	[HideInInspector]
    public int[] request_friend_info_player_summary_info_is_level_plus;

    /// <summary>
    /// 称号ID
	/// </summary>
	[HideInInspector]
    public int[] request_friend_info_player_summary_info_title_id;

    /// <summary>
    /// アバターパーツID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] request_friend_info_player_summary_info_avatar_parts_id_list;

    /// <summary>
    /// NPCフラグ
	/// </summary>
	[HideInInspector]
    public int[] request_friend_info_player_summary_info_is_npc;

    /// <summary>
    /// 最終プレイ時間
	/// </summary>
	[HideInInspector]
    public string[] request_friend_info_player_summary_info_last_play_time;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string[] request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_1;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string[] request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_2;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string[] request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_3;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string[] request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string[] request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string[] request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string[] request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_1;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string[] request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_2;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string[] request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_3;

    #endregion

	#region	フレンド状態

	/// <summary>
    /// フレンド状態(配列)
	/// </summary>
	[HideInInspector]
    public int[] request_friend_info_friend_status;

    #endregion
	#region	フレンドからの申請作成日時

	/// <summary>
    /// 申請作成日時(配列)
	/// </summary>
	[HideInInspector]
    public string[] request_friend_info_create_date;

    #endregion

	#region	申請待ちフレンド概要情報一覧

	/// <summary>
    /// native_user_id
	/// </summary>
	[HideInInspector]
    public long[] receive_friend_info_player_summary_info_native_user_id;

    /// <summary>
    /// プレイヤーID
	/// </summary>
	[HideInInspector]
    public string[] receive_friend_info_player_summary_info_player_id;

    /// <summary>
    /// プレイヤー名
	/// </summary>
	[HideInInspector]
    public string[] receive_friend_info_player_summary_info_name;

    /// <summary>
    /// プレイヤーレベル
	/// </summary>
	[HideInInspector]
    public int[] receive_friend_info_player_summary_info_level;

    /// <summary>
    /// 最大レベルアップフラグ
	/// </summary>
	[HideInInspector]
    public int[] receive_friend_info_player_summary_info_is_level_plus;

    /// <summary>
    /// 称号ID
	/// </summary>
	[HideInInspector]
    public int[] receive_friend_info_player_summary_info_title_id;

    /// <summary>
    /// アバターパーツID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] receive_friend_info_player_summary_info_avatar_parts_id_list;

    /// <summary>
    /// NPCフラグ
	/// </summary>
	[HideInInspector]
    public int[] receive_friend_info_player_summary_info_is_npc;

    /// <summary>
    /// 最終プレイ時間
	/// </summary>
	[HideInInspector]
    public string[] receive_friend_info_player_summary_info_last_play_time;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string[] receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_1;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string[] receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_2;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string[] receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_3;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string[] receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string[] receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string[] receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string[] receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_1;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string[] receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_2;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string[] receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_3;

    #endregion

	#region	フレンド状態

	/// <summary>
    /// フレンド状態(配列)
	/// </summary>
	[HideInInspector]
    public int[] receive_friend_info_friend_status;

    #endregion
	#region	フレンドからの申請作成日時

	/// <summary>
    /// 申請作成日時(配列)
	/// </summary>
	[HideInInspector]
    public string[] receive_friend_info_create_date;

    #endregion

	#region	フレンド検索結果フレンド概要情報一覧

	/// <summary>
    /// native_user_id
	/// </summary>
	[HideInInspector]
    public long[] search_friend_info_player_summary_info_native_user_id;

    /// <summary>
    /// プレイヤーID
	/// </summary>
	[HideInInspector]
    public string[] search_friend_info_player_summary_info_player_id;

    /// <summary>
    /// プレイヤー名
	/// </summary>
	[HideInInspector]
    public string[] search_friend_info_player_summary_info_name;

    /// <summary>
    /// プレイヤーレベル
	/// </summary>
	[HideInInspector]
    public int[] search_friend_info_player_summary_info_level;

    /// <summary>
    /// 最大レベルアップフラグ
	/// </summary>
	[HideInInspector]
    public int[] search_friend_info_player_summary_info_is_level_plus;

    /// <summary>
    /// 称号ID
	/// </summary>
	[HideInInspector]
    public int[] search_friend_info_player_summary_info_title_id;

    /// <summary>
    /// アバターパーツID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] search_friend_info_player_summary_info_avatar_parts_id_list;

    /// <summary>
    /// NPCフラグ
	/// </summary>
	[HideInInspector]
    public int[] search_friend_info_player_summary_info_is_npc;

    /// <summary>
    /// 最終プレイ時間
	/// </summary>
	[HideInInspector]
    public string[] search_friend_info_player_summary_info_last_play_time;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string[] search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_1;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string[] search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_2;

    /// <summary>
    /// アバター画像直接リンクパス（フルサイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string[] search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_3;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string[] search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string[] search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2;

    /// <summary>
    /// アバター画像直接リンクパス（対戦用サイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string[] search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ1枚目）
	/// </summary>
	[HideInInspector]
    public string[] search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_1;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ2枚目）
	/// </summary>
	[HideInInspector]
    public string[] search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_2;

    /// <summary>
    /// アバター画像直接リンクパス（一覧サイズ3枚目）
	/// </summary>
	[HideInInspector]
    public string[] search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_3;

    #endregion

	#region	フレンド状態

	/// <summary>
    /// フレンド状態(配列)
	/// </summary>
	[HideInInspector]
    public int[] search_friend_info_friend_status;

    #endregion
	#region	フレンドからの申請作成日時

	/// <summary>
    /// 申請作成日時(配列)
	/// </summary>
	[HideInInspector]
    public string[] search_friend_info_create_date;

    #endregion

	#region	フレンド申請受取件数

	/// <summary>
    /// 件数
	/// </summary>
	[HideInInspector]
    public long friend_request_receive_count;

	#endregion
    #endregion
    #endregion

	#region	上記以外

	#region	マスターデータ配列宣言

    /// <summary>
    /// ユニットマスター配列
    /// </summary>
	[HideInInspector]
    public UnitMasterData[] UnitMasterDataList;

    /// <summary>
    /// SPカードマスター配列
    /// </summary>
	[HideInInspector]
    public SPCardMasterData[] SPCardMasterDataList;

    /// <summary>
    /// SPカードレベルマスター配列
    /// </summary>
	[HideInInspector]
    public SPCardLevelMasterData[] SPCardLevelMasterDataList;

    /// <summary>
    /// ブースターマスター配列
    /// </summary>
	[HideInInspector]
    public BoosterMasterData[] BoosterMasterDataList;

    /// <summary>
    /// 進化チップマスター配列
    /// </summary>
	[HideInInspector]
    public EvolutionChipMasterData[] EvolutionChipMasterDataList;

    /// <summary>
    /// アバターパーツマスター配列
    /// </summary>
	[HideInInspector]
    public AvatarPartsMasterData[] AvatarPartsMasterDataList;

    /// <summary>
    /// 称号マスター配列
    /// </summary>
	[HideInInspector]
    public TitleMasterData[] TitleMasterDataList;

    /// <summary>
    /// プレイヤースキルマスター配列
    /// </summary>
	[HideInInspector]
    public PlayerSkillMasterData[] PlayerSkillMasterDataList;

    /// <summary>
    /// NPCマスター配列
    /// </summary>
	[HideInInspector]
    public NPCMasterData[] NPCMasterDataList;

    /// <summary>
    /// NPCボイスマスター配列
    /// </summary>
	[HideInInspector]
    public NPCVoiceMasterData[] NPCVoiceMasterDataList;

    /// <summary>
    /// アイテムマスター配列
    /// </summary>
	[HideInInspector]
    public ItemMasterData[] ItemMasterDataList;

    /// <summary>
    /// ミッションマスター配列
    /// </summary>
	[HideInInspector]
    public MissionMasterData[] MissionMasterDataList;

    /// <summary>
    /// ガチャマスター配列
    /// </summary>
	[HideInInspector]
    public GachaMasterData[] GachaMasterDataList;

    /// <summary>
    /// ログインボーナスマスター配列
    /// </summary>
	[HideInInspector]
    public LoginBonusMasterData[] LoginBonusMasterDataList;

    /// <summary>
    /// アリーナショップマスター配列
    /// </summary>
	[HideInInspector]
    public ArenaShopMasterData[] ArenaShopMasterDataList;

    /// <summary>
    /// 移動先ファンクションマスター"配列
    /// </summary>
	[HideInInspector]
    public HomeNaviMasterData[] HomeNaviMasterDataList;

    /// <summary>
    /// ポイント所持上限マスター配列
    /// </summary>
	[HideInInspector]
    public KyoukaPointMasterData[] KyoukaPointMasterDataList;

    /// <summary>
    /// ソウルカードアルバムマスター配列
    /// </summary>
	[HideInInspector]
    public CardAlbumMasterData[] CardAlbumMasterDataList;

    #endregion

	#region	データ

	/// <summary>
    /// バトル結果
    /// </summary>
	[HideInInspector]
    public int BattleResult;

	#endregion
    #endregion

	#region	探索処理システム

	#region	エンカウント情報

	/// <summary>
    /// 探索エンカウントユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] analyze_encount_info_analyze_encount_uniq_id;

    /// <summary>
    /// エンカウント日付(配列)
	/// </summary>
	[HideInInspector]
    public string[] analyze_encount_info_encount_date;

    /// <summary>
    /// 終了時刻(配列)
	/// </summary>
	[HideInInspector]
    public long[] analyze_encount_info_end_time;

    /// <summary>
    /// 探索ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] analyze_encount_info_analyze_id;

    /// <summary>
    /// NPCID(配列)
	/// </summary>
	[HideInInspector]
    public int[] analyze_encount_info_npc_id;

    /// <summary>
    /// NPCレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] analyze_encount_info_npc_level;

    #endregion
	#region	エンカウント情報(追加)[add_analyze_encount_info]

	/// <summary>
    /// 探索エンカウントユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_analyze_encount_info_analyze_encount_uniq_id;

    /// <summary>
    /// エンカウント日付(配列)
	/// </summary>
	[HideInInspector]
    public string[] add_analyze_encount_info_encount_date;

    /// <summary>
    /// 終了時刻(配列)
	/// </summary>
	[HideInInspector]
    public long[] add_analyze_encount_info_end_time;

    /// <summary>
    /// 探索ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_analyze_encount_info_analyze_id;

    /// <summary>
    /// NPCID(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_analyze_encount_info_npc_id;

    /// <summary>
    /// NPCレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] add_analyze_encount_info_npc_level;

    #endregion

	#region	エンカウント情報(削除)[remove_analyze_encount_info]

	/// <summary>
    /// 探索エンカウントユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] remove_analyze_encount_uniq_id_list;

    #endregion

	#region	分析受け取り実行情報

	/// <summary>
    /// 探索エンカウントユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] analyze_receive_info_analyze_encount_uniq_id;

    /// <summary>
    /// エンカウント日付(配列)
	/// </summary>
	[HideInInspector]
    public string[] analyze_receive_info_encount_date;

    /// <summary>
    /// 終了時刻(配列)
	/// </summary>
	[HideInInspector]
    public long[] analyze_receive_info_end_time;

    /// <summary>
    /// 探索ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] analyze_receive_info_analyze_id;

    /// <summary>
    /// NPCID(配列)
	/// </summary>
	[HideInInspector]
    public int[] analyze_receive_info_npc_id;

    /// <summary>
    /// NPCレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] analyze_receive_info_npc_level;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報native_user_id(配列)
	/// </summary>
	[HideInInspector]
    public long[] analyze_receive_info_encount_player_summary_info_native_user_id;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報プレイヤーID(配列)
	/// </summary>
	[HideInInspector]
    public string[] analyze_receive_info_encount_player_summary_info_player_id;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報プレイヤー名(配列)
	/// </summary>
	[HideInInspector]
    public string[] analyze_receive_info_encount_player_summary_info_name;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報プレイヤーレベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] analyze_receive_info_encount_player_summary_info_level;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報最大レベルアップフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] analyze_receive_info_encount_player_summary_info_is_level_plus;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報称号ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] analyze_receive_info_encount_player_summary_info_title_id;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報アバターパーツID(二次元配列)
	/// </summary>
	[HideInInspector]
    public int[][] analyze_receive_info_encount_player_summary_info_avatar_parts_id_list;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報NPCフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] analyze_receive_info_encount_player_summary_info_is_npc;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報最終プレイ時間(配列)
	/// </summary>
	[HideInInspector]
    public string[] analyze_receive_info_encount_player_summary_info_last_play_time;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報アバター画像直接リンクパス（フルサイズ1枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_full_1;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報アバター画像直接リンクパス（フルサイズ2枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_full_2;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報アバター画像直接リンクパス（フルサイズ3枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_full_3;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報アバター画像直接リンクパス（対戦用サイズ1枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報アバター画像直接リンクパス（対戦用サイズ2枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報アバター画像直接リンクパス（対戦用サイズ3枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報アバター画像直接リンクパス（一覧サイズ1枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_list_1;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報アバター画像直接リンクパス（一覧サイズ2枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_list_2;

    /// <summary>
    /// エンカウント相手プレイヤー概要情報アバター画像直接リンクパス（一覧サイズ3枚目）(配列)
	/// </summary>
	[HideInInspector]
    public string[] analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_list_3;

    #endregion

	#endregion

	#region	課金システム情報

	#region	課金システム課金開始応答

	/// <summary>
    /// billingTransId
	/// </summary>
	[HideInInspector]
    public string billing_trans_id;

    #endregion

	#region	billing_product_info

	/// <summary>
    /// 課金デバイスタイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] billing_product_info_billing_device_type;

    /// <summary>
    /// プロダクトID(配列)
	/// </summary>
	[HideInInspector]
    public string[] billing_product_info_product_id;

    /// <summary>
    /// 値段(配列)
	/// </summary>
	[HideInInspector]
    public int[] billing_product_info_price;

    /// <summary>
    /// 有償コイン枚数(配列)
	/// </summary>
	[HideInInspector]
    public int[] billing_product_info_paid_coins;

    /// <summary>
    /// 無償コイン枚数(配列)
	/// </summary>
	[HideInInspector]
    public int[] billing_product_info_free_coins;

    /// <summary>
    /// 商品名(配列)
	/// </summary>
	[HideInInspector]
    public string[] billing_product_info_name;

    /// <summary>
    /// 説明(配列)
	/// </summary>
	[HideInInspector]
    public string[] billing_product_info_explain;

    #endregion
    #endregion


	#region	インフォメーション情報

	#region	情報ポップアップ一覧

	/// <summary>
    /// 情報ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] info_popup_info_info_id;

    /// <summary>
    /// 画像URL(配列)
	/// </summary>
	[HideInInspector]
    public string[] info_popup_info_url;

    #endregion

	#region	情報バナー一覧

	/// <summary>
    /// 情報ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] info_banner_info_info_id;

    /// <summary>
    /// バナー画像URL(配列)
	/// </summary>
	[HideInInspector]
    public string[] info_banner_info_banner_url;

    /// <summary>
    /// URL(配列)
	/// </summary>
	[HideInInspector]
    public string[] info_banner_info_url;

    #endregion

	#endregion

	#region	ソウルカードショップ情報

	#region	ソウルカードショップ購入リスト情報

	/// <summary>
    /// ソウルカードショップラインナップユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] soul_card_shop_product_info_uniq_id;

    /// <summary>
    /// 個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] soul_card_shop_product_info_amount;

    /// <summary>
    /// 値段(配列)
	/// </summary>
	[HideInInspector]
    public int[] soul_card_shop_product_info_price;

    #endregion
    #endregion

	#region	オープンイベント情報

	#region	ストーリーイベント情報

	/// <summary>
    /// イベントタイプ
	/// </summary>
	[HideInInspector]
    public int open_event_info_story_event_info_event_type;

    /// <summary>
    /// 開催状態(1: 開催中/0: 期間外)
	/// </summary>
	[HideInInspector]
    public int open_event_info_story_event_info_is_open;

    /// <summary>
    /// イベントID
	/// </summary>
	[HideInInspector]
    public int open_event_info_story_event_info_event_id;

    /// <summary>
    /// イベント画像URL
	/// </summary>
	[HideInInspector]
    public string open_event_info_story_event_info_image_url;

    /// <summary>
    /// 終了時刻
	/// </summary>
	[HideInInspector]
    public long open_event_info_story_event_info_end_time;

    #endregion

	#region	デュエルイベント情報

	/// <summary>
    /// イベントタイプ
	/// </summary>
	[HideInInspector]
    public int open_event_info_duel_event_info_event_type;

    /// <summary>
    /// 開催状態(1: 開催中/0: 期間外)
	/// </summary>
	[HideInInspector]
    public int open_event_info_duel_event_info_is_open;

    /// <summary>
    /// イベントID
	/// </summary>
	[HideInInspector]
    public int open_event_info_duel_event_info_event_id;

    /// <summary>
    /// イベント画像URL
	/// </summary>
	[HideInInspector]
    public string open_event_info_duel_event_info_image_url;

    /// <summary>
    /// 終了時刻
	/// </summary>
	[HideInInspector]
    public long open_event_info_duel_event_info_end_time;

    #endregion

	#region	カードイベント情報

	/// <summary>
    /// イベントタイプ
	/// </summary>
	[HideInInspector]
    public int open_event_info_card_event_info_event_type;

    /// <summary>
    /// 開催状態(1: 開催中/0: 期間外)
	/// </summary>
	[HideInInspector]
    public int open_event_info_card_event_info_is_open;

    /// <summary>
    /// イベントID
	/// </summary>
	[HideInInspector]
    public int open_event_info_card_event_info_event_id;

    /// <summary>
    /// イベント画像URL
	/// </summary>
	[HideInInspector]
    public string open_event_info_card_event_info_image_url;

    /// <summary>
    /// 終了時刻
	/// </summary>
	[HideInInspector]
    public long open_event_info_card_event_info_end_time;

    #endregion

	#region	ガチャイベント情報

	/// <summary>
    /// イベントタイプ
	/// </summary>
	[HideInInspector]
    public int open_event_info_gacha_event_info_event_type;

    /// <summary>
    /// 開催状態(1: 開催中/0: 期間外)
	/// </summary>
	[HideInInspector]
    public int open_event_info_gacha_event_info_is_open;

    /// <summary>
    /// イベントID
	/// </summary>
	[HideInInspector]
    public int open_event_info_gacha_event_info_event_id;

    /// <summary>
    /// イベント画像URL
	/// </summary>
	[HideInInspector]
    public string open_event_info_gacha_event_info_image_url;

    /// <summary>
    /// 終了時刻
	/// </summary>
	[HideInInspector]
    public long open_event_info_gacha_event_info_end_time;

    #endregion

	#region	ショップイベント情報

	/// <summary>
    /// イベントタイプ
	/// </summary>
	[HideInInspector]
    public int open_event_info_shop_event_info_event_type;

    /// <summary>
    /// 開催状態(1: 開催中/0: 期間外)
	/// </summary>
	[HideInInspector]
    public int open_event_info_shop_event_info_is_open;

    /// <summary>
    /// イベントID
	/// </summary>
	[HideInInspector]
    public int open_event_info_shop_event_info_event_id;

    /// <summary>
    /// イベント画像URL
	/// </summary>
	[HideInInspector]
    public string open_event_info_shop_event_info_image_url;

    /// <summary>
    /// 終了時刻
	/// </summary>
	[HideInInspector]
    public long open_event_info_shop_event_info_end_time;

    #endregion
    #endregion

	#region	特殊能力処理情報

	#region	倍付種別倍率マスター情報

	/// <summary>
    /// 重複時強化ポイント倍率
	/// </summary>
	[HideInInspector]
    public int magnificationt_info_duplicate_enhance_point;

    /// <summary>
    /// 強化経験値倍率
	/// </summary>
	[HideInInspector]
    public int magnificationt_info_enhance_exp;

    /// <summary>
    /// プレイヤー経験値倍率
	/// </summary>
	[HideInInspector]
    public int magnificationt_info_player_exp;

    #endregion
	#region	DUELイベントリザルト用画像URL

	/// <summary>
    /// デュエルタイトル画像URL
	/// </summary>
	[HideInInspector]
    public string image_url_info_duel_title_image_url;

    #endregion
    #endregion

	#region	PVP情報

	#region	プレイヤーPVP戦績情報

	/// <summary>
    /// native_user_id
	/// </summary>
	[HideInInspector]
    public long battle_player_pvp_info_native_user_id;

    /// <summary>
    /// 総合勝利数
	/// </summary>
	[HideInInspector]
    public long battle_player_pvp_info_win;

    /// <summary>
    /// 総合敗北数
	/// </summary>
	[HideInInspector]
    public long battle_player_pvp_info_lose;

    /// <summary>
    /// 総合対戦数
	/// </summary>
	[HideInInspector]
    public long battle_player_pvp_info_match;

    /// <summary>
    /// 現在の連勝数
	/// </summary>
	[HideInInspector]
    public long battle_player_pvp_info_c_win;

    /// <summary>
    /// 最高記録_連勝数
	/// </summary>
	[HideInInspector]
    public long battle_player_pvp_info_best_c_win;

    /// <summary>
    /// アリーナポイント
	/// </summary>
	[HideInInspector]
    public long battle_player_pvp_info_pvp_arena_point;

    /// <summary>
    /// 上位ランカーフラグ
	/// </summary>
	[HideInInspector]
    public int battle_player_pvp_info_upper_class_flag;

    #endregion
	#region	プレイヤーPVP戦績情報[pvp_info]

	/// <summary>
    /// native_user_id
	/// </summary>
	[HideInInspector]
    public long pvp_info_native_user_id;

    /// <summary>
    /// 総合勝利数
	/// </summary>
	[HideInInspector]
    public long pvp_info_win;

    /// <summary>
    /// 総合敗北数
	/// </summary>
	[HideInInspector]
    public long pvp_info_lose;

    /// <summary>
    /// 総合対戦数
	/// </summary>
	[HideInInspector]
    public long pvp_info_match;

    /// <summary>
    /// 現在の連勝数
	/// </summary>
	[HideInInspector]
    public long pvp_info_c_win;

    /// <summary>
    /// 最高記録_連勝数
	/// </summary>
	[HideInInspector]
    public long pvp_info_best_c_win;

    /// <summary>
    /// アリーナポイント
	/// </summary>
	[HideInInspector]
    public long pvp_info_pvp_arena_point;

    /// <summary>
    /// 上位ランカーフラグ
	/// </summary>
	[HideInInspector]
    public int pvp_info_upper_class_flag;

    #endregion
	#region	対戦終了時アリーナポイント情報

	/// <summary>
    /// アリーナポイント基本ポイント
	/// </summary>
	[HideInInspector]
    public long battle_end_pvp_arena_point_info_base_point;

    /// <summary>
    /// 連勝ボーナス
	/// </summary>
	[HideInInspector]
    public long battle_end_pvp_arena_point_info_c_win_bonus;

    /// <summary>
    /// 大勝利ボーナス
	/// </summary>
	[HideInInspector]
    public long battle_end_pvp_arena_point_info_c_win_great_bonus;

    /// <summary>
    /// 連続演習賞
	/// </summary>
	[HideInInspector]
    public long battle_end_pvp_arena_point_info_c_lose_bonus;

    /// <summary>
    /// 上位ランカーボーナス
	/// </summary>
	[HideInInspector]
    public long battle_end_pvp_arena_point_info_upper_class_bonus;

    #endregion
	#region	所有アリーナポイント情報

	/// <summary>
    /// アリーナポイント保持数量
	/// </summary>
	[HideInInspector]
    public long pvp_arena_point;

    #endregion
	#region	アリーナポイント交換所情報

	/// <summary>
    /// ガチャポイント交換所ラインナップユニークID(配列)
	/// </summary>
	[HideInInspector]
    public long[] pvp_arena_point_exchange_lineup_info_pvp_arena_point_exchange_lineup_uniq_id;

    /// <summary>
    /// 資産タイプ(配列)
	/// </summary>
	[HideInInspector]
    public int[] pvp_arena_point_exchange_lineup_info_asset_type;

    /// <summary>
    /// 資産ID(配列)
	/// </summary>
	[HideInInspector]
    public int[] pvp_arena_point_exchange_lineup_info_asset_id;

    /// <summary>
    /// 資産レベル(配列)
	/// </summary>
	[HideInInspector]
    public int[] pvp_arena_point_exchange_lineup_info_level;

    /// <summary>
    /// 資産個数(配列)
	/// </summary>
	[HideInInspector]
    public long[] pvp_arena_point_exchange_lineup_info_amount;

    /// <summary>
    /// 値段(配列)
	/// </summary>
	[HideInInspector]
    public int[] pvp_arena_point_exchange_lineup_info_price;

    /// <summary>
    /// アリーナポイント交換制限種別(配列)
	/// </summary>
	[HideInInspector]
    public int[] pvp_arena_point_exchange_lineup_info_pvp_arena_point_exchange_limit_type;

    /// <summary>
    /// 総数(配列)
	/// </summary>
	[HideInInspector]
    public long[] pvp_arena_point_exchange_lineup_info_total_buyable_count;

    /// <summary>
    /// 購入可能残り数(配列)
	/// </summary>
	[HideInInspector]
    public long[] pvp_arena_point_exchange_lineup_info_remain_buyable_count;

    /// <summary>
    /// SOLD OUTフラグ(配列)
	/// </summary>
	[HideInInspector]
    public int[] pvp_arena_point_exchange_lineup_info_sold_out_flag;

    #endregion
    #endregion
    #region	ネットワーク対戦

	/// <summary>
    /// プレイヤーID
	/// </summary>
	public int network_player_id;

    /// <summary>
    /// 対戦相手プレイヤーID
	/// </summary>
	public string network_battle_player_id;

    /// <summary>
    /// デッキID
	/// </summary>
	public int network_battle_deck_id;

    /// <summary>
    /// ネットワーク対戦種別
	/// </summary>
	public int NetworkBattleKind;

    /// <summary>
    /// ネットワーク対戦フラグ
	/// </summary>
	public bool isNetworkBattle;

    /// <summary>
    /// 自分から対戦を放棄して退出したか
	/// </summary>
	public bool pvpSelfRetire;

	#endregion

}
