using System;
using UnityEngine;
/* SP：構造体ファイル */
public class SPCardStruct : CardStruct {
	public Byte		Rarity;
	public Int16	Level;					// 熟練度などで上昇
	public Int32	NowExp;					// 熟練度（現在値）
	public Int32	NextExp;				// 熟練度（次のLvまで）
	// 属性の対象（＝〇（法師）、□（女性）、△（老人）、＊（子供）、＋（男性）、？（動物）、
	//					★（悪魔）、◆（戦士）、●（衛兵）、■（技官）、▲（皇族））
	public Byte		GiveEfficacyType;
	public Int16	NeedCP;					// 必要
	public Int16	CP;						// 所持
	// 追加用
	public String	IllustratorName;		// 絵師
	public Int32	Priority;				// 優先度
	/// <summary>
	/// Sets Type to the SP id, so callers must not overwrite it.
	/// </summary>
	public SPCardStruct () {
		base.Type = BTManager.CARD_TYPE_ID_SP;
	}
}
