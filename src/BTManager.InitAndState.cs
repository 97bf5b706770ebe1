/*
 * Holds and resets the two-sided battle state, with one slot per side chosen by PLAYER_ID_USER and
 * PLAYER_ID_CPU, and computes current HP, power, speed and critical dice from it. init allocates
 * any missing arrays and clears them all. The set*Card, setPlayerSkill and setPlayerDefense
 * methods then load each side's cards, skills and defense. initParam resets the per-round
 * modifiers and reapplies skill 17 from the loaded skill lists. The calcNow* and getNow* readers
 * add card base values to layered bonuses from btAddAttackPowerField and the two skill power
 * tables, while getSpecialInfo hands queued entries out one at a time in insertion order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class BTManager : MonoBehaviour {
	// -------------------- ðANdAú»p --------------------
	//íÖàÓV[iÔÌÇÁíÄÝéÌð°Åà¡ÌÉEGtF[YÌ»·ª°«éæ¤É·éI)
	public void init() {
		// Resets the whole battle state for both sides. Each array is allocated only while it is
		// still null and is then overwritten element by element, so a second call keeps the same
		// array objects and changes only their contents. The lists assigned with new below are
		// replaced outright instead. Phase numbering restarts with the current phase at 0 and the
		// next at 1.
		nowPhaseID				= 0;																		//»ÝÌíÔðÛ¶·éÏiæÉ®·éÔíÖj
		nextPhaseID				= 1;																		//ÉEGíÔðÛ¶·éÏ
		// stackPhaseID is created once and never cleared here, so entries already in it survive a
		// repeated init.
		if(stackPhaseID==null) {
			stackPhaseID	= new List<int[]>();														//íQÆñïÛ¶Ï
		}
		// specialInfo, the battle logs and appBattleLog get fresh empty objects on every call, so
		// anything queued before is dropped; getSpecialInfo reads from this list.
		specialInfo				= new List<string[]>();														//špO\¦Ïi1K(idÄÐ|,base),2K(özÓÄ),3K(XLÌÕÊÍÍÝÌLÞ®¤),4K(X|ÌÜ÷è¹æ),5K(_u¨èÌÍÍNÆÌ1ÈêàLñÝÌÞ)j
		battleLog				= new List<string>();														//ppíOiã,®¤,Ôj
		battleLogTurnInitial	= new string[]{ string.Empty, string.Empty };								//ppíOiúíKÌÔ®¤AåE¶EUjygUj
		battleLogTurnInitialSpecialEfficacyCard	= new string[]{ string.Empty, string.Empty };				//ppíOiúíKÌXLÌøÊJ[h(å/¶)
		battleLogSPBoosterExercisePhase			= string.Empty;												//ppíOiJ[hEuÝÆZKÌ®¤I(Z)
		battleLogSpecialPhase					= new string[]{ string.Empty, string.Empty };				//ppíOiXLJÖíp(å/¶)
		battleLogAttackPhase					= new string[]{ string.Empty, string.Empty };				//ppíOiU®Uíp(å/¶)
		battleLogLineNoSPBoosterExercisePhase	= 0;														//ppíOiJ[hEu^KÌsÔképj
		battleLogLineNoSpecialPhase				= new int[]{ 0, 0 };										//ppíOiXLJÖíps(å/¶)
		battleLogLineNoAttackPhase				= new int[]{ 0, 0 };										//ppíOiUíps(å/¶)
		appBattleLog			= new List<string>();
		lastAttackDamage		= new short[]{ (short)0, (short)0 };										//ÅålèUbZ[WÊ
		// Names are cleared to null on every call; the two-slot array itself is reused once
		// created.
		if(paramPlayerName==null) {
			paramPlayerName		= new string[]{ null, null };												//ïâÒ¼
		}
		paramPlayerName[PLAYER_ID_USER]	= null;
		paramPlayerName[PLAYER_ID_CPU]	= null;
		if(paramPlayerType==null) {
			paramPlayerType		= new byte[]{ (byte)0, (byte)0 };											//vCîÞÊ
		}
		// Slot roles are fixed here: the user slot is human and the CPU slot is a bot.
		paramPlayerType[PLAYER_ID_USER]	= PLAYER_TYPE_ID_HUMAN;
		paramPlayerType[PLAYER_ID_CPU]	= PLAYER_TYPE_ID_BOT;
		// Starting and current HP are set to 0 here and stay 0 until setUserUnitCard or
		// setCpuUnitCard sums card HP into them.
		if(paramInitHP==null) {
			paramInitHP			= new short[]{ (short)0, (short)0 };										//ppåÍúHP
		}
		paramInitHP[PLAYER_ID_USER]			= (short)0;
		paramInitHP[PLAYER_ID_CPU]			= (short)0;
		if(paramHP==null) {
			paramHP				= new short[]{ (short)0, (short)0 };										//ppåÍÝÝHP
		}
		paramHP[PLAYER_ID_USER]				= (short)0;
		paramHP[PLAYER_ID_CPU]				= (short)0;
		if(paramSpeed==null) {
			paramSpeed			= new int[]{ 0, 0 };														//»¿l(ólèÝÊvfs¬)
		}
		paramSpeed[PLAYER_ID_USER]		= 0;
		paramSpeed[PLAYER_ID_CPU]		= 0;
		if(paramAttackPower==null) {
			paramAttackPower		= new int[]{ 0, 0 };													//»¿l(ólèÝÊv½ªÍ)
		}
		paramAttackPower[PLAYER_ID_USER]= 0;
		paramAttackPower[PLAYER_ID_CPU] = 0;
		if(paramReAttackPlayerID==null) {
			paramReAttackPlayerID		= new short[]{ PLAYER_ID_NONE, PLAYER_ID_NONE };					//CÊvC[ID
		}
		// Both reattack slots are cleared by the literal indexes 0 and 1, together with the
		// reattack flag and index below.
		paramReAttackPlayerID[0]		= PLAYER_ID_NONE;
		paramReAttackPlayerID[1]		= PLAYER_ID_NONE;
		paramIsReAttack					= false;															//CsèÊ
		paramReAttackIndex				= 0;																//CÊC[JEff[^np
		if(paramAllDamage==null) {
			paramAllDamage		= new int[]{ 0, 0 };														//»¿l(XsÊvZùIøðÜÞæÉÌëOfW)
		}
		paramAllDamage[PLAYER_ID_USER]	= 0;
		paramAllDamage[PLAYER_ID_CPU]	= 0;
		if(paramAttackDamage==null) {
			paramAttackDamage		= new int[]{ 0, 0 };													//»¿l(U_ÊvZùIøðÜÞæÉÌëOfW)
		}
		paramAttackDamage[PLAYER_ID_USER]	= 0;
		paramAttackDamage[PLAYER_ID_CPU]	= 0;
		if(paramSpecialDamage==null) {
			paramSpecialDamage		= new int[]{ 0, 0 };													//»¿l(XL_ÊvZùIøðÜÞæÉÌëOfW)
		}
		paramSpecialDamage[PLAYER_ID_USER]	= 0;
		paramSpecialDamage[PLAYER_ID_CPU]	= 0;
		if(paramUseAP==null) {
			paramUseAP			= new int[]{ 0, 0 };														//»¿l(gpAPªZ÷åð)
		}
		paramUseAP[PLAYER_ID_USER]		= 0;
		paramUseAP[PLAYER_ID_CPU]		= 0;
		if(paramMaxDamage==null) {
			paramMaxDamage		= new int[]{ 0, 0 };														//»¿l(íÔÅåU_Ê)
		}
		paramMaxDamage[PLAYER_ID_USER]	= 0;
		paramMaxDamage[PLAYER_ID_CPU]	= 0;
		if(paramAttributeWinNum==null) {
			paramAttributeWinNum	= new int[]{ 0, 0 };													//»¿l(ppíÔÅåU_Êð®¤°®àÌ)
		}
		paramAttributeWinNum[PLAYER_ID_USER]= 0;
		paramAttributeWinNum[PLAYER_ID_CPU]	= 0;
		if(param1stAttackNum==null) {
			param1stAttackNum		= new int[]{ 0, 0 };													//»¿l(41UÌâvf)
		}
		param1stAttackNum[PLAYER_ID_USER]	= 0;
		param1stAttackNum[PLAYER_ID_CPU]	= 0;
		if(paramUseSpecialNum==null) {
			paramUseSpecialNum	= new int[]{ 0, 0 };													//»¿l(XLJÖLgpñ)
		}
		paramUseSpecialNum[PLAYER_ID_USER]	= 0;
		paramUseSpecialNum[PLAYER_ID_CPU]	= 0;
		// The second dimension has CARD_TRIBE_ID_NUM entries, giving one counter per tribe for
		// each of the two players.
		if(paramUseSpecialNumTribe==null) {
			paramUseSpecialNumTribe	= new int[2, CARD_TRIBE_ID_NUM];										//»¿l(XLJÖLgpñAí°Ù«Ì¼Ì)
		}
		for(int i=0; i<CARD_TRIBE_ID_NUM; i++) {
			paramUseSpecialNumTribe[PLAYER_ID_USER, i]	= 0;
			paramUseSpecialNumTribe[PLAYER_ID_CPU,  i]	= 0;
		}
		if(paramCriticalNum==null) {
			paramCriticalNum	= new int[]{ 0, 0 };														//»¿l(NeBJ»èÌñ)
		}
		paramCriticalNum[PLAYER_ID_USER]	= 0;
		paramCriticalNum[PLAYER_ID_CPU]		= 0;
		if(paramIsCritical==null) {
			paramIsCritical		= new bool[]{ false, false };												//»¿l(NeBJÇ¤©)
		}
		paramIsCritical[PLAYER_ID_USER]			= false;
		paramIsCritical[PLAYER_ID_CPU]			= false;
		if(paramCriticalAddMagnification==null) {
			paramCriticalAddMagnification	= new int[]{ 0, 0 };											//»¿l(NeBJ{¦l)
		}
		paramCriticalAddMagnification[PLAYER_ID_USER]	= 0;
		paramCriticalAddMagnification[PLAYER_ID_CPU]	= 0;
		if(paramBaseDefense==null) {
			paramBaseDefense	= new byte[]{ (byte)0, (byte)0 };											//h_l(ùs)(Ïs®¤)
		}
		// Base defense starts at 10 per side. setPlayerDefense adds onto this base, so its bonuses
		// count from 10 only after init has run.
		paramBaseDefense[PLAYER_ID_USER]	= 10;
		paramBaseDefense[PLAYER_ID_CPU]		= 10;
		if(paramDefense==null) {
			paramDefense		= new byte[]{ (byte)0, (byte)0 };											//h_l()
		}
		paramDefense[PLAYER_ID_USER]	= 10;
		paramDefense[PLAYER_ID_CPU]		= 10;
		// One list of {skill id, level} pairs per player. The lists are cleared rather than
		// replaced, then refilled by setPlayerSkill and read by initParam.
		if(paramSkill==null) {
			paramSkill			= new List<int[]>[]{ new List<int[]>(), new List<int[]>() };	//íÓÊÎÏ
		}
		paramSkill[PLAYER_ID_USER].Clear();
		paramSkill[PLAYER_ID_CPU].Clear();
		if(paramFormerCriticalInfo==null) {
			paramFormerCriticalInfo	= new int[]{ 0, 0 };												//»¿l(ÎXLNeBJyK}X(Ü¾õÔÅQñÚÈé**âª¡Ü²ÌÞ)êK)
		}
		paramFormerCriticalInfo[PLAYER_ID_USER]	= 0;
		paramFormerCriticalInfo[PLAYER_ID_CPU]	= 0;
		if(paramSkillNo20State==null) {
			paramSkillNo20State	= new int[]{ 0, 0 };												//»¿l(ÎXLyXLe-sL[padmdm}X(ÔÌUhJéÊ·ÒªÊêµÈ¢æ¤É)K)
		}
		paramSkillNo20State[PLAYER_ID_USER]		= 0;
		paramSkillNo20State[PLAYER_ID_CPU]		= 0;
		if(paramSkillNo24State==null) {
			paramSkillNo24State	= new int[]{ 0, 0 };												//»¿l(ÎXLº¿ÀÝÔ(ÔÌËïÉà½¯º¿xÝâî)K)
		}
		paramSkillNo24State[PLAYER_ID_USER]		= 0;
		paramSkillNo24State[PLAYER_ID_CPU]		= 0;
		if(paramSkillNo25State==null) {
			paramSkillNo25State	= new int[]{ 0, 0 };												//»¿l(ÎXLªêÉòè(1ÔÌÉ1ñNeBJÌðo·æ¤É)K)
		}
		paramSkillNo25State[PLAYER_ID_USER]		= 0;
		paramSkillNo25State[PLAYER_ID_CPU]		= 0;
		if(paramSkillNo28State==null) {
			paramSkillNo28State	= new int[]{ 0, 0 };												//»¿l(XLt[_ãõí1ñÚÌ®¤©ÇÁLµÄL©f[^Û)
		}
		paramSkillNo28State[PLAYER_ID_USER]		= 0;
		paramSkillNo28State[PLAYER_ID_CPU]		= 0;
		// Indexed [player, card 0..3, position 0..1], matching the indexing in calcNowPower and
		// calcNowAddPower.
		if(skillParamAttackPower==null) {
			skillParamAttackPower			= new int[ 2, 4, 2 ];											//XLvZù{U_Ìàp
		}
		for(int i=0; i<4; i++) {
			skillParamAttackPower[PLAYER_ID_USER, i, 0]	= 0;
			skillParamAttackPower[PLAYER_ID_USER, i, 1]	= 0;
			skillParamAttackPower[PLAYER_ID_CPU,  i, 0]	= 0;
			skillParamAttackPower[PLAYER_ID_CPU,  i, 1]	= 0;
		}
		if(skillParamAttackPowerEternal==null) {
			skillParamAttackPowerEternal	= new int[ 2, 4, 2];											//XLvZù{piâüÏÝàÌ½ªÍ
		}
		for(int i=0; i<4; i++) {
			skillParamAttackPowerEternal[PLAYER_ID_USER, i, 0]	= 0;
			skillParamAttackPowerEternal[PLAYER_ID_USER, i, 1]	= 0;
			skillParamAttackPowerEternal[PLAYER_ID_CPU,  i, 0]	= 0;
			skillParamAttackPowerEternal[PLAYER_ID_CPU,  i, 1]	= 0;
		}
		// The base-eternal table is zeroed only here. initParam copies it into
		// skillParamAttackPowerEternal on every call, so values written into it keep applying
		// across rounds until the next init.
		if(skillParamAttackPowerBaseEternal==null) {
			skillParamAttackPowerBaseEternal	= new int[2, 4, 2];
		}
		for(int j=0; j<4; j++) {
			skillParamAttackPowerBaseEternal[PLAYER_ID_USER, j, 0]	= 0;
			skillParamAttackPowerBaseEternal[PLAYER_ID_USER, j, 1]	= 0;
			skillParamAttackPowerBaseEternal[PLAYER_ID_CPU,  j, 0]	= 0;
			skillParamAttackPowerBaseEternal[PLAYER_ID_CPU,  j, 1]	= 0;
		}
		if(skillParamSpeed==null) {
			skillParamSpeed			= new int[]{ 0, 0 };													//XLvZù{sxÈ
		}
		skillParamSpeed[PLAYER_ID_USER]	= 0;
		skillParamSpeed[PLAYER_ID_CPU]	= 0;
		// unitCards holds four unit slots per player and is allocated only here; the setters fill
		// it one slot at a time.
		if(unitCards==null) {
			unitCards		= new UnitCardStruct[2, 4];														//ì¬tBfBMÌ
		}
		// While battleUnitCards is null, getNowPower and getNowSpeed skip the card terms and
		// return only the player-level values.
		battleUnitCards		= null;																			//ì¬~tBfBMÌ
		reserveUnitCards	= null;																			//ì¬ïsÌ
		// spCard has one slot per player and boosterCard has two, which bounds the cID accepted by
		// the SP and booster setters.
		if(spCard==null) {
			spCard			= new SPCardStruct[2, 1];														//XLJ[hÌ
		}
		if(boosterCard==null) {
			boosterCard		= new BoosterCardStruct[2, 2];													//u[XgsÌr
		}
		btIsUseSPCardArray		= null;																		//ípêîæ¾p
		btIsUseBoosterCardArray	= null;																		//ípêîæ¾p
		// Created with four entries; initParam resets only the user and CPU entries.
		if(btSpeedDiceNum==null) {
			btSpeedDiceNum		= new int[]{ 0, 0, 0, 0 };													//p»èÌÚÀñ
		}
		if(btCriticalDiceNum==null) {
			btCriticalDiceNum	= new int[]{ 0, 0 };														//pNeBJ»èÌÚÀñ
		}
		if(btSpeed==null) {
			btSpeed			= new short[]{ (short)0, (short)0 };											//p»¿l
		}
		if(btAddAttackPower==null) {
			btAddAttackPower		= new short[]{ (short)0, (short)0 };									//pU_¸XÂp
		}
		// Jagged table indexed [player][group][entry][position]. Group 0 has 2 entries and is read
		// with the position as the entry. Group 1 has 3 entries read by AttributeID, and group 2
		// has 7 entries read by TribeID. Each entry holds one value for position 0 and one for
		// position 1, so AttributeID must stay within 0..2 and TribeID within 0..6 for the power
		// calculations.
		if(btAddAttackPowerField==null) {
			btAddAttackPowerField	= new short[2][][][];													//p»¿l
			btAddAttackPowerField[0]= new short[ 3 ][][];
			btAddAttackPowerField[1]= new short[ 3 ][][];
			for(int i=0; i< 2; i++) {
				btAddAttackPowerField[i][0]	= new short[ 2 ][];
				btAddAttackPowerField[i][1]	= new short[ 3 ][];
				btAddAttackPowerField[i][2]	= new short[ 7 ][];
				for(int j=0; j<btAddAttackPowerField[i].Length; j++) {
					for(int k=0; k<btAddAttackPowerField[i][j].Length; k++) {
						btAddAttackPowerField[i][j][k]	= new short[ 2 ];
					}
				}
			}
		}
		// Zeroing walks the actual jagged lengths, so every cell is covered whatever shape was
		// built above.
		for(int i=0; i<btAddAttackPowerField.Length; i++) {
			for(int j=0; j<btAddAttackPowerField[i].Length; j++) {
				for(int k=0; k<btAddAttackPowerField[i][j].Length; k++) {
					for(int m=0; m<btAddAttackPowerField[i][j][k].Length; m++) {
						btAddAttackPowerField[i][j][k][m]	= (short)0;
					}
				}
			}
		}
		if(btCritical==null) {
			btCritical			= new bool[]{ false, false };												//p»¿l(NeBJ¡ñÇ¤©)
		}
		if(btAddDamage==null) {
			btAddDamage			= new short[]{ (short)0, (short)0 };										//pAP¦[WÂÁ
		}
		if(btAddAttackDamage==null) {
			btAddAttackDamage		= new short[]{ (short)0, (short)0 };									//pU_ÊÂÁ
		}
		if(btMagDamage==null) {
			btMagDamage			= new short[]{ (short)0, (short)0 };										//pU_{¦Ái@[Zg]
		}
		if(btRedDamage==null) {
			btRedDamage			= new short[]{ (short)0, (short)0 };										//pU_yK@[Zg]
		}
		if(btMagCriticalDamage==null) {
			btMagCriticalDamage	= new short[]{ (short)0, (short)0 };										//pU_NeBJ{¦
		}
		if(btAddSpecialDamage==null) {
			btAddSpecialDamage	= new short[]{ (short)0, (short)0 };										//pU_ÊÂÁ
		}
		if(btMagSpecialDamage==null) {
			btMagSpecialDamage	= new short[]{ (short)0, (short)0 };										//pU_{¦Ái@[Zg]
		}
		// These trigger lists are created once if missing and are not cleared here, so their
		// contents carry over a repeated init.
		if(btAllSpecialEfficacy==null) {																	//pftHgXL·×Ä®uñûõí£ªo¯êÎhµÄí
			btAllSpecialEfficacy		= new List<string[]>();
		}
		if(btSpecialTriggerTurnStart==null) {
			btSpecialTriggerTurnStart	= new List<short[]>();												//pceXg[gXeb` õQ(JE»è¤u€hÝÊÇ°)
		}
		if(btSpecialTriggerCritical==null) {
			btSpecialTriggerCritical	= new List<short[]>[]{ new List<short[]>(), new List<short[]>() };	//pKA«³£»è¤uNeBJUbNubNubN
		}
		if(btSpecialTriggerAttack==null) {
			btSpecialTriggerAttack		= new List<short[]>[]{ new List<short[]>(), new List<short[]>() };	//pKA«½©¤uU®Ubv(hïæèÍts«Â\«àóÞ©à)
		}
		if(btSpecialTriggerAttackEnd==null) {
			btSpecialTriggerAttackEnd	= new List<short[]>[]{ new List<short[]>(), new List<short[]>() };	//pKAoñÌÍ\«àg­Í~üÞ(P)
		}
		if(btSpecialTriggerDamage==null) {
			btSpecialTriggerDamage		= new List<short[]>[]{ new List<short[]>(), new List<short[]>() };	//pKAògNA«µÈ¢A\«àîñ[h-¾Ì¤
		}
		if(btTriggerDamageOrder==null) {
			btTriggerDamageOrder		= new List<short[]>();
		}
		if(btSpecialTriggerSpecial==null) {
			btSpecialTriggerSpecial		= new List<short[]>[]{ new List<short[]>(), new List<short[]>() };	//pKA«·uXLõí[¾ó[¿ªÂviûÈ[îñ[h-¾Ì¤
		}
		if(btSpecialTriggerLog==null) {
			btSpecialTriggerLog			= new List<string[]>[]{ new List<string[]>(), new List<string[]>() };
		}
		// The log counter restarts at 0 with the rest of the battle state.
		btLogID	= 0;
	}
	//ì¬¬ÍÌÌpÏú»
	private void initParam() {
		btSpeedDiceNum[PLAYER_ID_USER]		= 1;															//p»èÌÚÀñ
		btSpeedDiceNum[PLAYER_ID_CPU]		= 1;
		btCriticalDiceNum[PLAYER_ID_USER]	= 1;															//pNeBJ»èÌÚÀñ
		btCriticalDiceNum[PLAYER_ID_CPU]	= 1;
		btSpeed[PLAYER_ID_USER]				= (short)0;														//p»¿l(qÂp)
		btSpeed[PLAYER_ID_CPU]				= (short)0;
		btAddAttackPower[PLAYER_ID_USER]	= (short)0;														//pU_¸XÂp
		btAddAttackPower[PLAYER_ID_CPU]		= (short)0;
		skillParamSpeed[PLAYER_ID_USER]		= 0;															//XLvZù{sxÈ
		skillParamSpeed[PLAYER_ID_CPU]		= 0;
		// Clears every field bonus cell before power is next computed.
		for(int i=0; i<btAddAttackPowerField.Length; i++) {													//p»¿l(íp)
			for(int j=0; j<btAddAttackPowerField[i].Length; j++) {
				for(int k=0; k<btAddAttackPowerField[i][j].Length; k++) {
					for(int m=0; m<btAddAttackPowerField[i][j][k].Length; m++) {
						btAddAttackPowerField[i][j][k][m]	= (short)0;
					}
				}
			}
		}
		// The temporary skill bonus is wiped each round. The eternal bonus is rebuilt from the
		// base-eternal table instead of zeroed, so bonuses stored there keep applying round after
		// round.
		for(int i=0; i<2; i++) {																			//XLvZù{U_ÊÌàp
			for(int j=0; j<4; j++) {
				for(int k=0; k<2; k++) {
					skillParamAttackPower[i, j, k]				= (int)0;
					skillParamAttackPowerEternal[i, j, k]		= skillParamAttackPowerBaseEternal[i, j, k];		//XB4Jm´íÊðqÂ
				}
			}
		}
		btCritical[PLAYER_ID_USER]			= false;														//p»¿l(NeBJ¡ñÇ¤©)
		btCritical[PLAYER_ID_CPU]			= false;
		btAddDamage[PLAYER_ID_USER]			= (short)0;														//pAP¦[WÂÁ
		btAddDamage[PLAYER_ID_CPU]			= (short)0;
		btAddAttackDamage[PLAYER_ID_USER]	= (short)0;														//pU_ÊÂÁ
		btAddAttackDamage[PLAYER_ID_CPU]	= (short)0;
		btMagDamage[PLAYER_ID_USER]			= (short)100;													//pU_{¦Ái@[Zg]
		btMagDamage[PLAYER_ID_CPU]			= (short)100;
		btRedDamage[PLAYER_ID_USER]			= (short)100;													//pU_yK@[Zg]
		btRedDamage[PLAYER_ID_CPU]			= (short)100;
		btMagCriticalDamage[PLAYER_ID_USER]	= (short)2;														//pU_NeBJ{¦
		btMagCriticalDamage[PLAYER_ID_CPU]	= (short)2;
		btAddSpecialDamage[PLAYER_ID_USER]	= (short)0;														//pU_ÊÂÁ
		btAddSpecialDamage[PLAYER_ID_CPU]	= (short)0;
		btMagSpecialDamage[PLAYER_ID_USER]	= (short)100;													//pU_{¦Ái@[Zg]
		btMagSpecialDamage[PLAYER_ID_CPU]	= (short)100;
		paramSpeed[PLAYER_ID_USER]			= 0;															//»¿l(ólèÝÊvfs¬)
		paramSpeed[PLAYER_ID_CPU]			= 0;
		paramAttackPower[PLAYER_ID_USER]	= 0;															//»¿l(ólèÝÊv½ªÍ)
		paramAttackPower[PLAYER_ID_CPU]		= 0;
		paramIsCritical[PLAYER_ID_USER]		= false;														//»¿l(NeBJÇ¤©)
		paramIsCritical[PLAYER_ID_CPU]		= false;
		paramCriticalAddMagnification[PLAYER_ID_USER]		= 0;											//NeBJ{¦Â¸
		paramCriticalAddMagnification[PLAYER_ID_CPU]		= 0;
		paramReAttackPlayerID[0]			= PLAYER_ID_NONE;												//CÊvC[ID
		paramReAttackPlayerID[1]			= PLAYER_ID_NONE;
		paramIsReAttack						= false;														//CsèÊ
		paramReAttackIndex					= 0;															//CÊC[JEff[^p
		// Current defense returns to the base set by init and setPlayerDefense, dropping any
		// change made during the round.
		paramDefense[PLAYER_ID_USER]		= paramBaseDefense[PLAYER_ID_USER];								//h_l
		paramDefense[PLAYER_ID_CPU]			= paramBaseDefense[PLAYER_ID_CPU];
		// Touches every one of the 2×4 unit slots with no null check, so all eight must be loaded
		// through the setters before this runs. Attribute, tribe and NotAttack return to their
		// base values, and per-round power and speed go back to 0.
		for(int i=0; i<2; i++) {
			for(int j=0; j<4; j++) {
				unitCards[i, j].IsAttack			= true;													//s®U®Uê®gpÛ
				unitCards[i, j].AttributeID			= unitCards[i, j].BaseAttributeID;
				unitCards[i, j].TribeID				= unitCards[i, j].BaseTribeID;
				unitCards[i, j].NotAttack			= unitCards[i, j].BaseNotAttack;
				unitCards[i, j].FrontAttackPower	= 0;													//»¿l(ãÊÌ¸Áléªq)
				unitCards[i, j].RearAttackPower		= 0;													//»¿l(ãÊÌ¸Áléªq)
				unitCards[i, j].Speed				= 0;													//»¿l(sx)
				unitCards[i, j].BaseAttackPower		= 0;													//Uàp
				unitCards[i, j].AttackPower			= 0;													//pp¸X
			}
		}
		// j is the player taken from battleOrder[i]. Each of that player's skill pairs is matched
		// on the id in data[0], with the level in data[1].
		for(int i=0; i<2; i++) {
			for(int j=battleOrder[i], k=0; k<paramSkill[j].Count; k++) {
				int[] data	= paramSkill[j][k];
				switch(data[0]) {
				//XL[scÊ¸ÁÊÈNUE©PãÎÛÆ·ép½ªÍ{5+1~êUEg]
				case 17:																													//+5+1~êUhAK³ÜÅóàÊéÜÅ¦[v©©é
					// Skill 17 adds 5 plus 1 per level to player power; at level 3 that is 5+3 =
					// 8. paramAttackPower was zeroed earlier in this method, so the bonus is
					// applied once per call and does not stack across rounds. Two skill-17 entries
					// in the list each add their own amount.
					paramAttackPower[j]	+= 5+1*data[1];																				//U®L(p½ªÍ+5+1)
					break;
				}
			}
		}
	}
	public int getNowPhaseID() {
		// Phase counters are written by init, which sets them to 0 and 1.
		return nowPhaseID;
	}
	public int getNextPhaseID() {
		return nextPhaseID;
	}
	public short getNowHP(int pID) {
		// Clamped to 0..9999 before the cast; for example, an HP of -12 reads as 0.
		return (short)Mathf.Min(9999, Mathf.Max(0, (int)paramHP[pID]));
	}
	public short getInitHP(int pID) {
		return paramInitHP[pID];
	}
	//ÒÓÌÍ(J[h¡pÍn)
	public short calcNowPower(int playerID, int cardID, int positionID) {
		// Power of a card as if it stood at positionID. The front position uses the front base and
		// front bonus, and any other position uses the rear pair. Both then add the group 0 field
		// bonus, the attribute and tribe field bonuses and the two skill tables for that position.
		// Example at the front with base 30, bonus 5, group 0 bonus 2, tribe bonus 3 and temporary
		// skill 1: 30+5+2+3+1 = 41. The sum is cast to short with no clamping.
		return (short)((	(positionID==POSITION_ID_FRONT)													//5amdm-U_ÊãÊÇ¤©uè[UÝûÊªïÁç¸)
			? unitCards[playerID, cardID].FrontBaseAttackPower + unitCards[playerID, cardID].FrontAttackPower
			  + btAddAttackPowerField[playerID][0][positionID][positionID]
			  + btAddAttackPowerField[playerID][1][(int)unitCards[playerID, cardID].AttributeID][positionID]
			  + btAddAttackPowerField[playerID][2][(int)unitCards[playerID, cardID].TribeID][positionID]
			  + skillParamAttackPower[playerID, cardID, positionID]
			  + skillParamAttackPowerEternal[playerID, cardID, positionID]
			: unitCards[playerID, cardID].RearBaseAttackPower + unitCards[playerID, cardID].RearAttackPower
			  + btAddAttackPowerField[playerID][0][positionID][positionID]
			  + btAddAttackPowerField[playerID][1][(int)unitCards[playerID, cardID].AttributeID][positionID]
			  + btAddAttackPowerField[playerID][2][(int)unitCards[playerID, cardID].TribeID][positionID]
			  + skillParamAttackPower[playerID, cardID, positionID]
			  + skillParamAttackPowerEternal[playerID, cardID, positionID]
		));
	}
	//ÒÓÌÍ(ªpÍn)
	public short calcNowPower(int playerID, int cardID) {
		// Same sum, but it uses the card's own PositionID and its BaseAttackPower and AttackPower
		// instead of the front or rear pair. The setters and initParam set both of those to 0, so
		// this overload has a base only when other code fills them.
		return (short)(
					   unitCards[playerID, cardID].BaseAttackPower + unitCards[playerID, cardID].AttackPower
					   + btAddAttackPowerField[playerID][0][(int)unitCards[playerID, cardID].PositionID][(int)unitCards[playerID, cardID].PositionID]
					   + btAddAttackPowerField[playerID][1][(int)unitCards[playerID, cardID].AttributeID][(int)unitCards[playerID, cardID].PositionID]
					   + btAddAttackPowerField[playerID][2][(int)unitCards[playerID, cardID].TribeID][(int)unitCards[playerID, cardID].PositionID]
					   + skillParamAttackPower[playerID, cardID, (int)unitCards[playerID, cardID].PositionID]
					   + skillParamAttackPowerEternal[playerID, cardID, (int)unitCards[playerID, cardID].PositionID]
		);
	}
	//ÒÓÌÍ¯¸l(J[h¡pÍn)
	public short calcNowAddPower(int playerID, int cardID, int positionID) {
		// Only the bonus part of the three-argument calcNowPower: the same terms minus the front
		// or rear base value.
		return (short)(	(positionID==POSITION_ID_FRONT)
			? unitCards[playerID, cardID].FrontAttackPower
			  + btAddAttackPowerField[playerID][0][positionID][positionID]
			  + btAddAttackPowerField[playerID][1][(int)unitCards[playerID, cardID].AttributeID][positionID]
			  + btAddAttackPowerField[playerID][2][(int)unitCards[playerID, cardID].TribeID][positionID]
			  + skillParamAttackPower[playerID, cardID, positionID]
			  + skillParamAttackPowerEternal[playerID, cardID, positionID]
			: unitCards[playerID, cardID].RearAttackPower
			  + btAddAttackPowerField[playerID][0][positionID][positionID]
			  + btAddAttackPowerField[playerID][1][(int)unitCards[playerID, cardID].AttributeID][positionID]
			  + btAddAttackPowerField[playerID][2][(int)unitCards[playerID, cardID].TribeID][positionID]
			  + skillParamAttackPower[playerID, cardID, positionID]
			  + skillParamAttackPowerEternal[playerID, cardID, positionID]
		);
	}
	//ÒÓÌÍ¯¸l(ªpÍn)
	public short calcNowAddPower(int playerID, int cardID) {
		// Bonus part of the two-argument calcNowPower, leaving out BaseAttackPower.
		return (short)(
					   unitCards[playerID, cardID].AttackPower
					   + btAddAttackPowerField[playerID][0][(int)unitCards[playerID, cardID].PositionID][(int)unitCards[playerID, cardID].PositionID]
					   + btAddAttackPowerField[playerID][1][(int)unitCards[playerID, cardID].AttributeID][(int)unitCards[playerID, cardID].PositionID]
					   + btAddAttackPowerField[playerID][2][(int)unitCards[playerID, cardID].TribeID][(int)unitCards[playerID, cardID].PositionID]
					   + skillParamAttackPower[playerID, cardID, (int)unitCards[playerID, cardID].PositionID]
					   + skillParamAttackPowerEternal[playerID, cardID, (int)unitCards[playerID, cardID].PositionID]
		);
	}
	//Ò²Ì»¿l(Z¬e)
	public int getNowPlayerPower(int pID) {
		// Player-level power only. Each term is floored at 0 separately, so a paramAttackPower of
		// -3 with a btAddAttackPower of 4 gives 0+4 = 4 rather than 1.
		return Mathf.Max(0, paramAttackPower[pID]) + Mathf.Max(0, (int)btAddAttackPower[pID]);
	}
	//Ò²Ì»¿l(½ªÍ)
	public int getNowPower(int pID) {
		// Card power is added only when battleUnitCards exists and its front slot is filled; the
		// rear slot is then read without its own check. A card whose IsAttack is false adds 0, and
		// each card's power is floored at 0. Index maps back to the unitCards column recorded by
		// the setters.
		int	pw	= 0;																						//U®Uê®gpÛ
		if(battleUnitCards!=null && battleUnitCards[pID, POSITION_ID_FRONT]!=null) {
			pw	= ( (battleUnitCards[pID, POSITION_ID_FRONT].IsAttack)
				  ? Mathf.Max(0, (int)calcNowPower(pID, battleUnitCards[pID, POSITION_ID_FRONT].Index))
				  : 0 )
				  + ( (battleUnitCards[pID, POSITION_ID_REAR].IsAttack)
				  ? Mathf.Max(0, (int)calcNowPower(pID, battleUnitCards[pID, POSITION_ID_REAR].Index))
				  : 0 );
		}
		// The total is capped at 9999; for example, player 20 + bonus 0 + cards 41 and 15 gives
		// 76.
		return Mathf.Min(9999, Mathf.Max(0, paramAttackPower[pID]) + Mathf.Max(0, (int)btAddAttackPower[pID]) + pw);
	}
	//Ò²Ì»¿l(Ò²­¸e)
	public int getNowPlayerSpeed(int pID) {
		// Player-level speed with no flooring, so a negative btSpeed can bring it below
		// paramSpeed.
		return paramSpeed[pID] + btSpeed[pID];
	}
	//Ò²Ì»¿l(­¸)
	public int getNowSpeed(int pID) {
		int	sp	= 0;
		// Reads columns 0 and 1 of battleUnitCards and takes base speed plus bonus for each.
		// Unlike getNowPower there is no floor and no 9999 cap, so the result can be negative.
		if(battleUnitCards!=null && battleUnitCards[pID, 0]!=null) {
			sp	= battleUnitCards[pID, 0].BaseSpeed + battleUnitCards[pID, 0].Speed + battleUnitCards[pID, 1].BaseSpeed + battleUnitCards[pID, 1].Speed;
		}
		return paramSpeed[pID] + btSpeed[pID] + sp;
	}
	//Ò²Ì»¿l(­¸eÊ)
	public int getNowSpeed(int pID, int cID) {
		// Speed of a single card in unitCards: its base speed plus its round bonus.
		return unitCards[pID, cID].BaseSpeed + unitCards[pID, cID].Speed;
	}
	//Ò²ÌNeBJJúñ
	public int getNowCriticalDice(int pID) {
		// Capped at 10 dice with no lower bound; initParam sets the count to 1.
		return Mathf.Min(10, btCriticalDiceNum[pID]);
	}
	//e[uÉÉJ[hîñ[h
	public void setUserUnitCard(int cID, UnitCardStruct ucs) {
		// Stores the card and, if it is not null, marks it usable and confirmed. It also restores
		// base attribute, tribe and NotAttack, zeroes the round values and AP, records cID as
		// Index and places the card at the front. Passing null empties the slot.
		unitCards[PLAYER_ID_USER, cID]	= ucs;
		if(unitCards[PLAYER_ID_USER, cID]!=null) {
			unitCards[PLAYER_ID_USER, cID].IsEnable				= true;												//gpÂ
			unitCards[PLAYER_ID_USER, cID].IsConfirm			= true;												//¤»èÇ¤©
			unitCards[PLAYER_ID_USER, cID].IsAttack				= true;												//s®U®Uê®gpÛ
			unitCards[PLAYER_ID_USER, cID].AttributeID			= unitCards[PLAYER_ID_USER, cID].BaseAttributeID;	//îÍüªõçÈ¯êÎ»­®¤
			unitCards[PLAYER_ID_USER, cID].TribeID				= unitCards[PLAYER_ID_USER, cID].BaseTribeID;		//îÍüªõçÈ¯êÎ»­®¤
			unitCards[PLAYER_ID_USER, cID].NotAttack			= unitCards[PLAYER_ID_USER, cID].BaseNotAttack;		//îÍüªõçÈ¯êÎ»­®¤
			unitCards[PLAYER_ID_USER, cID].FrontAttackPower		= (int)0;											//»¿l(ãÊÌ¸Áléªq)
			unitCards[PLAYER_ID_USER, cID].RearAttackPower		= (int)0;											//»¿l(ãÊÌ¸Áléªq)
			unitCards[PLAYER_ID_USER, cID].Speed				= (int)0;											//»¿l(sx)
			unitCards[PLAYER_ID_USER, cID].BaseAttackPower		= (int)0;											//Uàp
			unitCards[PLAYER_ID_USER, cID].AttackPower			= (int)0;											//pp¸X
			unitCards[PLAYER_ID_USER, cID].AP					= (byte)0;											//gpAP
			unitCards[PLAYER_ID_USER, cID].Index				= (short)cID;										//gÅAO[v»Ê¾ªÍéùOpÌYÂ
			unitCards[PLAYER_ID_USER, cID].PositionID			= POSITION_ID_FRONT;								//¬Ì 
		}
		//HPöãõ
		paramInitHP[PLAYER_ID_USER]	= (short)0;
		// Starting HP is rebuilt from all four slots on every call, so cards can be loaded in any
		// order and a slot set to null drops out of the total. Current HP is then overwritten with
		// it, so calling this mid-battle refills HP.
		for(int i=0; i<4; i++) {
			if(unitCards[PLAYER_ID_USER, i]!=null) {
				paramInitHP[PLAYER_ID_USER]	+= unitCards[PLAYER_ID_USER, i].HP;
			}
		}
		paramHP[PLAYER_ID_USER]	= paramInitHP[PLAYER_ID_USER];
	}
	//eÜuBg[XgsÉJ[hîñ[h
	public void setCpuUnitCard(int cID, UnitCardStruct ucs) {
		// Same as setUserUnitCard for the CPU side, except that IsConfirm starts false.
		unitCards[PLAYER_ID_CPU, cID]	= ucs;
		if(unitCards[PLAYER_ID_CPU, cID]!=null) {
			unitCards[PLAYER_ID_CPU, cID].IsEnable				= true;												//gpÂ
			unitCards[PLAYER_ID_CPU, cID].IsConfirm				= false;											//¤»èÇ¤©
			unitCards[PLAYER_ID_CPU, cID].IsAttack				= true;												//s®U®Uê®gpÛ
			unitCards[PLAYER_ID_CPU, cID].AttributeID			= unitCards[PLAYER_ID_CPU, cID].BaseAttributeID;	//îÍüªõçÈ¯êÎ»­®¤
			unitCards[PLAYER_ID_CPU, cID].TribeID				= unitCards[PLAYER_ID_CPU, cID].BaseTribeID;		//îÍüªõçÈ¯êÎ»­®¤
			unitCards[PLAYER_ID_CPU, cID].NotAttack				= unitCards[PLAYER_ID_CPU, cID].BaseNotAttack;		//îÍüªõçÈ¯êÎ»­®¤
			unitCards[PLAYER_ID_CPU, cID].FrontAttackPower		= (int)0;											//»¿l(ãÊÌ¸Áléªq)
			unitCards[PLAYER_ID_CPU, cID].RearAttackPower		= (int)0;											//»¿l(ãÊÌ¸Áléªq)
			unitCards[PLAYER_ID_CPU, cID].Speed					= (int)0;											//»¿l(sx)
			unitCards[PLAYER_ID_CPU, cID].BaseAttackPower		= (int)0;											//Uàp
			unitCards[PLAYER_ID_CPU, cID].AttackPower			= (int)0;											//pp¸X
			unitCards[PLAYER_ID_CPU, cID].AP					= (byte)0;											//gpAP
			unitCards[PLAYER_ID_CPU, cID].Index					= (short)cID;										//gÅAO[v»Ê¾ªÍéùOpÌYÂ
			unitCards[PLAYER_ID_CPU, cID].PositionID			= POSITION_ID_FRONT;								//¬Ì 
		}
		//HPöãõ
		paramInitHP[PLAYER_ID_CPU]	= (short)0;
		// Same HP rebuild as on the user side, summing every filled CPU slot.
		for(int i=0; i<4; i++) {
			if(unitCards[PLAYER_ID_CPU, i]!=null) {
				paramInitHP[PLAYER_ID_CPU]	+= unitCards[PLAYER_ID_CPU, i].HP;
			}
		}
		paramHP[PLAYER_ID_CPU]	= paramInitHP[PLAYER_ID_CPU];
	}
	//e[uÉXLJ[hîñ[h
	public void setUserSPCard(int cID, SPCardStruct scs) {
		// spCard has one column per player, so cID 0 is the only index that fits; CP starts at 0.
		spCard[PLAYER_ID_USER, cID] 	= scs;
		if(spCard[PLAYER_ID_USER, cID]!=null) {
			spCard[PLAYER_ID_USER, cID].IsEnable	= true;
			spCard[PLAYER_ID_USER, cID].IsConfirm	= true;
			spCard[PLAYER_ID_USER, cID].CP			= (byte)0;
			spCard[PLAYER_ID_USER, cID].Index		= (short)cID;
		}
	}
	//eÜuBg[XgsÉXLJ[hîñ[h
	public void setCpuSPCard(int cID, SPCardStruct scs) {
		// CPU version of setUserSPCard; IsConfirm starts false.
		spCard[PLAYER_ID_CPU, cID] 		= scs;
		if(spCard[PLAYER_ID_CPU, cID]!=null) {
			spCard[PLAYER_ID_CPU, cID].IsEnable		= true;
			spCard[PLAYER_ID_CPU, cID].IsConfirm	= false;
			spCard[PLAYER_ID_CPU, cID].CP			= (byte)0;
			spCard[PLAYER_ID_CPU, cID].Index		= (short)cID;
		}
	}
	//e[uÉu[XgsJ[hîñ[h
	public void setUserBoosterCard(int cID, BoosterCardStruct bcs) {
		// boosterCard has two columns per player, so cID must be 0 or 1.
		boosterCard[PLAYER_ID_USER, cID] 		= bcs;
		if(boosterCard[PLAYER_ID_USER, cID]!=null) {
			boosterCard[PLAYER_ID_USER, cID].IsEnable		= true;
			boosterCard[PLAYER_ID_USER, cID].IsConfirm		= true;
			boosterCard[PLAYER_ID_USER, cID].Index			= (short)cID;
		}
	}
	//eÜuBg[XgsÉu[XgsJ[hîñ[h
	public void setCpuBoosterCard(int cID, BoosterCardStruct bcs) {
		// CPU version of setUserBoosterCard; IsConfirm starts false.
		boosterCard[PLAYER_ID_CPU, cID] 		= bcs;
		if(boosterCard[PLAYER_ID_CPU, cID]!=null) {
			boosterCard[PLAYER_ID_CPU, cID].IsEnable		= true;
			boosterCard[PLAYER_ID_CPU, cID].IsConfirm		= false;
			boosterCard[PLAYER_ID_CPU, cID].Index			= (short)cID;
		}
	}
	//Ò²ÌíÊÎÏÇÁ
	public void setPlayerSkill(int pID, int sID, int sLevel) {
		// Appends an {id, level} pair. Duplicates are kept and initParam applies each one on its
		// own; init clears the list.
		paramSkill[pID].Add( new int[] {sID, sLevel} );
	}
	//ÒÓ(åè¤)ÌÇÁh_
	public void setPlayerDefense(int pID, byte defense) {
		// Adds to the base rather than the current value, then copies the base into the current
		// value. Both are bytes, so the sum wraps past 255: a base of 10 plus 250 becomes 4.
		paramBaseDefense[pID]	+= defense;
		paramDefense[pID]		= paramBaseDefense[pID];
	}
	//CON»èªIáíÈíÊ©ª
	public string[] getSpecialInfo() {
		// Takes the oldest entry, removes it and returns it, so each call consumes one. Returns
		// null when the list is missing or empty. RemoveAt(0) shifts the remaining entries down by
		// one.
		if(specialInfo==null || specialInfo.Count==0) {
			return null;
		}
		string[]		data	= specialInfo[0];
		specialInfo.RemoveAt(0);
		return data;
	}
}
