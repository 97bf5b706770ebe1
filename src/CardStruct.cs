/*
 * Card data shared by unit, SP and booster cards, whose constructors set Type to their own card
 * type.
 */
using System;
using UnityEngine;
/* カード：構造体ファイル */
public class CardStruct {
	public  Int16	Type;					// ユニット：0、BOOSTER：1、SP：2
	public  String	Name;					// カード名
	public  Int32	Identification;			// 識別番号（No）
	public  Int16	Index;
	// 特殊効果名
	public  String	SpecialName;
	// 特殊効果説明文
	public  String	SpecialText;
	public  Byte	SpecialCategoryID;		// 技コマンドのカテゴリID
	// 特殊効果記録用番号
	public  Int32[]		SpecialEfficacyID;		// 特殊効果記録番号の配列（[0]=番号1、[1]=番号2）
	// 特殊効果配列：0：症状／属性／能力／身分／部族／性格、1：増減方法種；0：+、1：-、2：*、3：/～小数点以下切り捨て整数、4:=（固定値）
	public  Int16[][]	SpecialEfficacyParam;
	// 特殊効果発動種
	public Byte		SpecialEffectID;
	public Int16	SpecialUseNum;						// 特殊効果の発動回数
	public String	SpecialEfficacyLogText01;
	public String	SpecialEfficacyLogText02;
	public Boolean	IsEnable;				// 受け入れ可ならtrue(ブースターのみ)
	public Boolean	IsConfirm;				// 確認済ならtrue
	public  String	FlavorText;				// フレーバーテキスト
	public	int		UseCount = 0;			// カウンター・デッキの値
	
	public	int		TimeStamp = 0;

	/// <summary>
	/// Every card starts with SpecialEfficacyParam as 8 rows of 8 zeros, so indexes 0..7 in both
	/// dimensions are usable without null checks until the array is replaced.
	/// </summary>
	public CardStruct () {
		SpecialEfficacyParam = new Int16[8][];
		for (int i = 0; i < 8; i++) {
			// 配列を８つ確保したものを基礎に用意してやるｗ
			SpecialEfficacyParam[i] = new Int16[8];
		}
	}
}
