/*
 * One deck with four unit slots, one SP slot and two booster slots, each filled with a fresh empty
 * card when the deck is built.
 */
using System;
using UnityEngine;
/* 編成デッキ */
public class Deck {
	public Boolean IsEnable;
	public Byte NO;							// デッキNO
	public String Name;						// デッキ名
	public UnitCardStruct[] Unit;			// デッキユニット
	public SPCardStruct[] SP;				// デッキSP
	public BoosterCardStruct[] Booster;		// デッキBoos
	public Deck () {
		Unit = new UnitCardStruct[4];
		for (int i = 0; i < 4; i++) {
			Unit[i] = new UnitCardStruct();
		}
		SP = new SPCardStruct[1];
		for (int i = 0; i < 1; i++) {
			SP[i] = new SPCardStruct();
		}
		Booster = new BoosterCardStruct[2];
		for (int i = 0; i < 2; i++) {
			Booster[i] = new BoosterCardStruct();
		}
	}
	/// <summary>
	/// Sets every slot to null but keeps the arrays and their lengths, so slots must be filled
	/// again before use; dispose does the same.
	/// </summary>
	public void init () {
		IsEnable = false;
		NO = 0;
		Name = null;
		for (int i = 0; i < Unit.Length; i++) {
			if (Unit[i] != null) {
				Unit[i] = null;
			}
		}
		for (int i = 0; i < SP.Length; i++) {
			if (SP[i] != null) {
				SP[i] = null;
			}
		}
		for (int i = 0; i < Booster.Length; i++) {
			if (Booster[i] != null) {
				Booster[i] = null;
			}
		}
	}
	public void dispose () {
		init();
	}
}
