using System;
using UnityEngine;
/* ユニットカード：構造体ファイル */
public class UnitCardStruct : CardStruct {
	public Int32	SeriesID;				// シリーズ名
	public Byte		Rarity;					// レアリティ
	public Int16	Level;					// 熟練度などで上昇
	public Int32	NowExp;					// 熟練度（現在値）
	public Int32	NextExp;				// 熟練度（次のLvまで）
	public Byte		AttackType;
	public Byte		SpeedType;
	public Byte		WantEfficacyType;		// 受（症状）
	public Byte		GiveEfficacyType;		// 与（症状）
	//	現在固有属性ウインドウに表示される属性を記述（＝ブロック変動により変化する部分）
	//	画像参照ポインタもこの番号によります
	//	０：火、１：水、２：陽、３：陰、４：世、５：緑、６：神
	public String	AttributeName;			// 属性:「火」「水」など
	//	「基本属性値」って言っている[BaseAttributeID]は固定ですので、合体などで属性が変わっても
	//	これは固定。
	//	肩書きだけで、ブロック変動でなどの状況で変化しないのがこれです
	//	０：火、１：水、２：陽、３：陰、４：世、５：緑、６：神、＊魔、＊邪、＊技、＊神、＊腐食
	public Byte		BaseAttributeID;		// 固定属性
	//	これは文字列ではありません
	public Byte		AttributeID;			// 属性値固有番号
	public String	TribeName;				// 部族:「$$」など
	public Byte		BaseTribeID;			// 固定部族
	public Byte		TribeID;				// 部族値固有番号
	public Boolean	BaseNotAttack;
	public Boolean	NotAttack;
	/// <summary>
	/// IsAttack is the flag procAttack reads to decide whether this unit attacks and which log text
	/// it uses.
	/// </summary>
	public Boolean	IsAttack;
	public String	AttackLogText;			// アタック時のログ表示メッセージ
	public Int16	HP;
	public Int16	FrontBaseAttackPower;
	public Int16	FrontAttackPower;
	public Int16	RearBaseAttackPower;
	public Int16	RearAttackPower;
	public Int16	BaseAttackPower;
	public Int16	AttackPower;
	public Int16	BaseSpeed;
	public Int16	Speed;
	public Int16	NeedAP;					// 必要
	public Int16	AP;						// 所持
	public Int16	PositionID;				// 編成位置
	public Byte		EvolutionID;			// 進化ID
	// 追加用
	public String	IllustratorName;		// 絵師
	/// <summary>
	/// Sets Type to the unit id, which is separate from the booster and SP ids.
	/// </summary>
	public UnitCardStruct () {
		base.Type = BTManager.CARD_TYPE_ID_UNIT;
	}
}
