/*
 * Booster card data that adds its own fields to CardStruct and sets Type to the booster ID in its
 * constructor. Clone builds a new booster and copies fields one by one, copying strings and both
 * efficacy arrays element by element so the copy shares no array with the source.
 */
using System;
using UnityEngine;
public class BoosterCardStruct : CardStruct {
	public Byte		GiveEfficacyType;	// 与
	public Int16	Num;				// 枚数
	public Int16	Price;				// コスト
	public BoosterCardStruct() {
		base.Type = BTManager.CARD_TYPE_ID_BOOSTER;
	}
	/// <summary>
	/// SpecialCategoryID, FlavorText, UseCount and TimeStamp are not copied and keep the new
	/// object's defaults. If the source's SpecialEfficacyParam is null, the clone keeps the
	/// zero-filled 8 by 8 array from its constructor; null rows inside a non-null array stay null.
	/// </summary>
	public BoosterCardStruct Clone() {
		// メモリを確保
		BoosterCardStruct cl_bc = new BoosterCardStruct();
		//------------------------------------
		// 中身をコピー
		cl_bc.GiveEfficacyType		= GiveEfficacyType;		// 与
		cl_bc.Num					= Num;					// 枚数
		cl_bc.Price					= Price;				// コスト
		// Class:CardStruct
		// 中身をコピー
		cl_bc.Type					= Type;
		cl_bc.Name					= Name;
		cl_bc.Identification		= Identification;
		cl_bc.Index					= Index;
		if (SpecialName != null) {
			cl_bc.SpecialName			= String.Copy 			(SpecialName);
		}
		if (SpecialText != null) {
			cl_bc.SpecialText			= String.Copy 			(SpecialText);
		}
		// 二次元配列を定義し、中身をコピー
		// ジャグ配列では不安定なのでFor文で回して一つずつコピーしていく
		if (SpecialEfficacyID != null) {
			cl_bc.SpecialEfficacyID = new Int32[SpecialEfficacyID.Length];
			for(int i = 0; i < SpecialEfficacyID.Length;  i ++) {
        		cl_bc.SpecialEfficacyID[i] = SpecialEfficacyID[i];
			}
		}
		if (SpecialEfficacyParam != null) {
			cl_bc.SpecialEfficacyParam = new Int16[SpecialEfficacyParam.Length][];
			for(int i = 0; i < SpecialEfficacyParam.Length;  i ++) {
				if (SpecialEfficacyParam[i] != null) {
					cl_bc.SpecialEfficacyParam[i] = new Int16[SpecialEfficacyParam[i].Length];
					for(int j = 0; j < SpecialEfficacyParam[i].Length;  j ++) {
						cl_bc.SpecialEfficacyParam[i][j] = SpecialEfficacyParam[i][j];
					}
				}
			}
		}
		cl_bc.SpecialEffectID		= SpecialEffectID;		// 特殊効果ID
		cl_bc.SpecialUseNum			= SpecialUseNum;		// 使用回数
		if (SpecialEfficacyLogText01 != null) {
			cl_bc.SpecialEfficacyLogText01	= String.Copy 		(SpecialEfficacyLogText01);
		}
		if (SpecialEfficacyLogText02 != null) {
			cl_bc.SpecialEfficacyLogText02	= String.Copy 		(SpecialEfficacyLogText02);
		}
		cl_bc.IsEnable				= IsEnable;				// 受け入れ可否
		cl_bc.IsConfirm				= IsConfirm;			// 確認済
		return cl_bc;
	}
}
