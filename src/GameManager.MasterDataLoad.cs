/*
 * Parses master-data XML strings into arrays of record objects held as fields of GameManager, and
 * answers a few lookups over that data. Each Load method parses the whole string, collects every
 * element with one record tag, sizes the target array to that count and fills one new record per
 * element from the child elements it recognises, skipping the rest. Every call replaces the array,
 * so lookups such as GetKyoukaPoint see only the last load; the three loaders that test for null
 * keep the previous array when given null. CheckVersion is a static helper that compares dotted
 * version strings as numbers.
 */
using UnityEngine;
using System.Xml;
using System;

public partial class GameManager {


	//称号マスターデータのロード
	public void LoadTitleMasterData(string data){
		XmlDocument xmlDoc = new XmlDocument();
		// LoadXml throws on malformed XML before any field is touched, so the previous
		// TitleMasterDataList survives a parse failure.
		xmlDoc.LoadXml(data);
		XmlNodeList xmlDocList = xmlDoc.GetElementsByTagName("TitleData");
		// The array is stored in the field before the loop, so if a later int.Parse throws, the
		// field keeps a partly filled array whose slots from the failing record onward are null.
		this.TitleMasterDataList = new TitleMasterData[xmlDocList.Count];
		
		int count = 0;
		// GetElementsByTagName matches TitleData elements at any depth, so every returned node
		// passes the name check below and count stays equal to i, filling every slot.
		for(int i = 0; i < xmlDocList.Count; i++){
			XmlNode node = xmlDocList[i];
			if(node != null && node.Name == "TitleData"){
				this.TitleMasterDataList[count] = new TitleMasterData();
				// A child that is missing leaves the record's default value; a child that repeats
				// overwrites the earlier one; whitespace text nodes match no name and are skipped.
				for(int n = 0; n < node.ChildNodes.Count; n++){
					XmlNode node2 = node.ChildNodes[n];
					if(node2 != null){
						if(node2.Name == "TitleID"){
							// int.Parse throws FormatException on empty or non-numeric text and
							// OverflowException outside the int range.
							this.TitleMasterDataList[count].TitleID = int.Parse(node2.InnerText);
						}else if(node2.Name == "TitleName"){
							this.TitleMasterDataList[count].TitleName = node2.InnerText;
						}else if(node2.Name == "AcquisitionConditions"){
							this.TitleMasterDataList[count].AcquisitionConditions = node2.InnerText;
						}
					}
				}
				count += 1;
			}
		}
		xmlDoc = null;
	}

	//プレイヤー書籍マスターデータのロード
	public void LoadPlayerSkillMasterData(string data){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(data);
		// Same scheme as the title loader: one record per PlayerSkillData element, with the
		// SkillID, SkillName and SkillText tags stored in the PlayerSkill-prefixed fields.
		XmlNodeList xmlDocList = xmlDoc.GetElementsByTagName("PlayerSkillData");
		this.PlayerSkillMasterDataList = new PlayerSkillMasterData[xmlDocList.Count];
		
		int count = 0;
		for(int i = 0; i < xmlDocList.Count; i++){
			XmlNode node = xmlDocList[i];
			if(node != null && node.Name == "PlayerSkillData"){
				this.PlayerSkillMasterDataList[count] = new PlayerSkillMasterData();
				for(int n = 0; n < node.ChildNodes.Count; n++){
					XmlNode node2 = node.ChildNodes[n];
					if(node2 != null){
						if(node2.Name == "SkillID"){
							this.PlayerSkillMasterDataList[count].PlayerSkillID = int.Parse(node2.InnerText);
						}else if(node2.Name == "SkillName"){
							this.PlayerSkillMasterDataList[count].PlayerSkillName = node2.InnerText;
						}else if(node2.Name == "SkillText"){
							this.PlayerSkillMasterDataList[count].PlayerSkillText = node2.InnerText;
						}
					}
				}
				count += 1;
			}
		}
		xmlDoc = null;
	}
	
	//NPCマスターデータのロード
	public void LoadNPCMasterData(string data){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(data);
		// Same scheme for NPCData elements; the HNName and DuelBGM texts are stored unchanged as
		// strings.
		XmlNodeList xmlDocList = xmlDoc.GetElementsByTagName("NPCData");
		this.NPCMasterDataList = new NPCMasterData[xmlDocList.Count];
		
		int count = 0;
		for(int i = 0; i < xmlDocList.Count; i++){
			XmlNode node = xmlDocList[i];
			if(node != null && node.Name == "NPCData"){
				this.NPCMasterDataList[count] = new NPCMasterData();
				for(int n = 0; n < node.ChildNodes.Count; n++){
					XmlNode node2 = node.ChildNodes[n];
					if(node2 != null){
						if(node2.Name == "NPCID"){
							this.NPCMasterDataList[count].NPCID = int.Parse(node2.InnerText);
						}else if(node2.Name == "HNName"){
							this.NPCMasterDataList[count].HNName = node2.InnerText;
						}else if(node2.Name == "DuelBGM"){
							this.NPCMasterDataList[count].DuelBGM = node2.InnerText;
						}
					}
				}
				count += 1;
			}
		}
		xmlDoc = null;
	}

	//NPCボイスマスターデータのロード
	public void LoadNPCVoiceMasterData(string data){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(data);
		XmlNodeList xmlDocList = xmlDoc.GetElementsByTagName("NPCVoiceData");
		this.NPCVoiceMasterDataList = new NPCVoiceMasterData[xmlDocList.Count];
		
		int count = 0;
		for(int i = 0; i < xmlDocList.Count; i++){
			XmlNode node = xmlDocList[i];
			if(node != null && node.Name == "NPCVoiceData"){
				this.NPCVoiceMasterDataList[count] = new NPCVoiceMasterData();
				for(int n = 0; n < node.ChildNodes.Count; n++){
					XmlNode node2 = node.ChildNodes[n];
					if(node2 != null){
						if(node2.Name == "NPCID"){
							this.NPCVoiceMasterDataList[count].NPCID = int.Parse(node2.InnerText);
						}else if(node2.Name == "NPCName"){
							this.NPCVoiceMasterDataList[count].NPCName = node2.InnerText;
						}else{
							// The loop bound is the length of the record's VoiceName array, so
							// that array must already exist; a child named "Voice2" with a length
							// of 5 fills VoiceName[2], while a number at or past the length, or
							// any other name, is ignored.
							for(int vl = 0; vl < this.NPCVoiceMasterDataList[count].VoiceName.Length; vl++){
								if(node2.Name == "Voice" + vl){
									this.NPCVoiceMasterDataList[count].VoiceName[vl] = node2.InnerText;
									break;
								}
							}
						}
					}
				}
				count += 1;
			}
		}
		xmlDoc = null;
	}

	//アイテムマスターデータのロード
	public void LoadItemMasterData(string data){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(data);
		// Same scheme for ItemData elements, reading only ItemID and ItemName.
		XmlNodeList xmlDocList = xmlDoc.GetElementsByTagName("ItemData");
		this.ItemMasterDataList = new ItemMasterData[xmlDocList.Count];
		
		int count = 0;
		for(int i = 0; i < xmlDocList.Count; i++){
			XmlNode node = xmlDocList[i];
			if(node != null && node.Name == "ItemData"){
				this.ItemMasterDataList[count] = new ItemMasterData();
				for(int n = 0; n < node.ChildNodes.Count; n++){
					XmlNode node2 = node.ChildNodes[n];
					if(node2 != null){
						if(node2.Name == "ItemID"){
							this.ItemMasterDataList[count].ItemID = int.Parse(node2.InnerText);
						}else if(node2.Name == "ItemName"){
							this.ItemMasterDataList[count].ItemName = node2.InnerText;
						}
					}
				}
				count += 1;
			}
		}
		xmlDoc = null;
	}

	//ミッションマスターデータのロード
	public void LoadMissionMasterData(string data){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(data);
		// Same scheme for MissionData elements, reading only MissionID and MissionText.
		XmlNodeList xmlDocList = xmlDoc.GetElementsByTagName("MissionData");
		this.MissionMasterDataList = new MissionMasterData[xmlDocList.Count];
		
		int count = 0;
		for(int i = 0; i < xmlDocList.Count; i++){
			XmlNode node = xmlDocList[i];
			if(node != null && node.Name == "MissionData"){
				this.MissionMasterDataList[count] = new MissionMasterData();
				for(int n = 0; n < node.ChildNodes.Count; n++){
					XmlNode node2 = node.ChildNodes[n];
					if(node2 != null){
						if(node2.Name == "MissionID"){
							this.MissionMasterDataList[count].MissionID = int.Parse(node2.InnerText);
						}else if(node2.Name == "MissionText"){
							this.MissionMasterDataList[count].MissionText = node2.InnerText;
						}
					}
				}
				count += 1;
			}
		}
		xmlDoc = null;
	}


	//ガチャマスターデータのロード
	public void LoadGachaMasterData(string data){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(data);
		// Same scheme for GachaData elements, reading the ID, title and text.
		XmlNodeList xmlDocList = xmlDoc.GetElementsByTagName("GachaData");
		this.GachaMasterDataList = new GachaMasterData[xmlDocList.Count];
		
		int count = 0;
		for(int i = 0; i < xmlDocList.Count; i++){
			XmlNode node = xmlDocList[i];
			if(node != null && node.Name == "GachaData"){
				this.GachaMasterDataList[count] = new GachaMasterData();
				for(int n = 0; n < node.ChildNodes.Count; n++){
					XmlNode node2 = node.ChildNodes[n];
					if(node2 != null){
						if(node2.Name == "GachaID"){
							this.GachaMasterDataList[count].GachaID = int.Parse(node2.InnerText);
						}else if(node2.Name == "GachaTitle"){
							this.GachaMasterDataList[count].GachaTitle = node2.InnerText;
						}else if(node2.Name == "GachaText"){
							this.GachaMasterDataList[count].GachaText = node2.InnerText;
						}
					}
				}
				count += 1;
			}
		}
		xmlDoc = null;
	}

	//ログインマスターデータのロード
	public void LoadLoginBonusMasterData(string data){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(data);
		// Both LoginBonusID and LoginBonusTypeID go through int.Parse, so either one being empty
		// throws.
		XmlNodeList xmlDocList = xmlDoc.GetElementsByTagName("LoginBonusData");
		this.LoginBonusMasterDataList = new LoginBonusMasterData[xmlDocList.Count];
		
		int count = 0;
		for(int i = 0; i < xmlDocList.Count; i++){
			XmlNode node = xmlDocList[i];
			if(node != null && node.Name == "LoginBonusData"){
				this.LoginBonusMasterDataList[count] = new LoginBonusMasterData();
				for(int n = 0; n < node.ChildNodes.Count; n++){
					XmlNode node2 = node.ChildNodes[n];
					if(node2 != null){
						if(node2.Name == "LoginBonusID"){
							this.LoginBonusMasterDataList[count].LoginBonusID = int.Parse(node2.InnerText);
						}else if(node2.Name == "LoginBonusTypeID"){
							this.LoginBonusMasterDataList[count].LoginBonusTypeID = int.Parse(node2.InnerText);
						}else if(node2.Name == "LoginBonusTitle"){
							this.LoginBonusMasterDataList[count].LoginBonusTitle = node2.InnerText;
						}
					}
				}
				count += 1;
			}
		}
		xmlDoc = null;
	}

	//書籍交換所マスターデータのロード
	public void LoadArenaShopMasterData(string data){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(data);
		// The record tag here is ArenaShopItemData, which differs from the array's type name.
		XmlNodeList xmlDocList = xmlDoc.GetElementsByTagName("ArenaShopItemData");
		this.ArenaShopMasterDataList = new ArenaShopMasterData[xmlDocList.Count];
		
		int count = 0;
		for(int i = 0; i < xmlDocList.Count; i++){
			XmlNode node = xmlDocList[i];
			if(node != null && node.Name == "ArenaShopItemData"){
				this.ArenaShopMasterDataList[count] = new ArenaShopMasterData();
				for(int n = 0; n < node.ChildNodes.Count; n++){
					XmlNode node2 = node.ChildNodes[n];
					if(node2 != null){
						if(node2.Name == "ArenaShopItemID"){
							this.ArenaShopMasterDataList[count].ArenaShopItemID = int.Parse(node2.InnerText);
						}else if(node2.Name == "ArenaShopItemName"){
							this.ArenaShopMasterDataList[count].ArenaShopItemName = node2.InnerText;
						}else if(node2.Name == "ArenaShopItemDescription"){
							this.ArenaShopMasterDataList[count].ArenaShopItemDescription = node2.InnerText;
						}
					}
				}
				count += 1;
			}
		}
		xmlDoc = null;
	}

	//ナビマスターデータのロード
	public void LoadHomeNaviMasterData(string data){
		// Given null, the method returns without touching HomeNaviMasterDataList, keeping whatever
		// was loaded before.
		if(data != null){
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(data);
			XmlNodeList xmlDocList = xmlDoc.GetElementsByTagName("HomeNaviData");
			this.HomeNaviMasterDataList = new HomeNaviMasterData[xmlDocList.Count];
			
			int count = 0;
			for(int i = 0; i < xmlDocList.Count; i++){
				XmlNode node = xmlDocList[i];
				if(node != null && node.Name == "HomeNaviData"){
					this.HomeNaviMasterDataList[count] = new HomeNaviMasterData();
					for(int n = 0; n < node.ChildNodes.Count; n++){
						XmlNode node2 = node.ChildNodes[n];
						if(node2 != null){
							if(node2.Name == "HomeNaviID"){
								this.HomeNaviMasterDataList[count].HomeNaviID = int.Parse(node2.InnerText);
							}else if(node2.Name == "HomeNaviMessage"){
								this.HomeNaviMasterDataList[count].HomeNaviMessage = node2.InnerText;
							}else if(node2.Name == "HomeNaviNPC"){
								this.HomeNaviMasterDataList[count].HomeNaviNPC = node2.InnerText;
							}else if(node2.Name == "HomeNaviConditions"){
								// An empty HomeNaviConditions element gives 0 instead of reaching
								// int.Parse, which would throw on empty text.
								if(node2.InnerText == null || node2.InnerText.Length == 0){
									this.HomeNaviMasterDataList[count].HomeNaviConditions = 0;
								}else{
									this.HomeNaviMasterDataList[count].HomeNaviConditions = int.Parse(node2.InnerText);
								}
							}else if(node2.Name == "HomeNaviPriority"){
								// HomeNaviPriority has no such empty check, so an empty priority
								// element throws.
								this.HomeNaviMasterDataList[count].HomeNaviPriority = int.Parse(node2.InnerText);
							}
						}
					}
					count += 1;
				}
			}
			xmlDoc = null;
		}
	}

	//共鳴ポイントデータのロード
	public void LoadKyoukaPointMasterData(string data){
		if(data != null){
			// Writes the whole raw XML string to the Unity log between asterisk markers before
			// parsing.
			Debug.Log("*****" + data + "*****");
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(data);
			XmlNodeList xmlDocList = xmlDoc.GetElementsByTagName("KyoukaPointData");
			// Same scheme for KyoukaPointData elements; each record is keyed by rarity plus the
			// evolution and parallel flags, which GetKyoukaPoint matches on.
			this.KyoukaPointMasterDataList = new KyoukaPointMasterData[xmlDocList.Count];
			
			int count = 0;
			for(int i = 0; i < xmlDocList.Count; i++){
				XmlNode node = xmlDocList[i];
				if(node != null && node.Name == "KyoukaPointData"){
					this.KyoukaPointMasterDataList[count] = new KyoukaPointMasterData();
					for(int n = 0; n < node.ChildNodes.Count; n++){
						XmlNode node2 = node.ChildNodes[n];
						if(node2 != null){
							if(node2.Name == "Rare"){
								this.KyoukaPointMasterDataList[count].Rare = int.Parse(node2.InnerText);
							}else if(node2.Name == "Evolution"){
								// A flag is true only when the text is exactly the "○" mark; empty
								// text or any other text, even with surrounding spaces, gives
								// false.
								this.KyoukaPointMasterDataList[count].IsEvolution = (node2.InnerText == "○"); 
							}else if(node2.Name == "Parallel"){
								this.KyoukaPointMasterDataList[count].IsParallel = (node2.InnerText == "○"); 
							}else if(node2.Name == "KyoukaPoint"){
								this.KyoukaPointMasterDataList[count].KyoukaPoint = int.Parse(node2.InnerText);
							}
						}
					}
					count += 1;
				}
			}
			xmlDoc = null;
		}
	}

	//アルバムデータのロード
	public void LoadCardAlbumMasterData(string data){
		// Given null, CardAlbumMasterDataList keeps its previous contents.
		if(data != null){
			Debug.Log("*****" + data + "*****");
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(data);
			XmlNodeList xmlDocList = xmlDoc.GetElementsByTagName("CardAlbumData");
			this.CardAlbumMasterDataList = new CardAlbumMasterData[xmlDocList.Count];
			
			int count = 0;
			for(int i = 0; i < xmlDocList.Count; i++){
				XmlNode node = xmlDocList[i];
				if(node != null && node.Name == "CardAlbumData"){
					this.CardAlbumMasterDataList[count] = new CardAlbumMasterData();
					for(int n = 0; n < node.ChildNodes.Count; n++){
						XmlNode node2 = node.ChildNodes[n];
						if(node2 != null){
							if(node2.Name == "Index"){
								// Index and CategoryID are parsed as integers and throw on empty
								// text; the two category strings are stored as-is.
								this.CardAlbumMasterDataList[count].Index = int.Parse(node2.InnerText);
							}else if(node2.Name == "CategoryName"){
								this.CardAlbumMasterDataList[count].CategoryName = node2.InnerText;
							}else if(node2.Name == "CategoryFileName"){
								this.CardAlbumMasterDataList[count].CategoryFileName = node2.InnerText; 
							}else if(node2.Name == "CategoryID"){
								this.CardAlbumMasterDataList[count].CategoryID = int.Parse(node2.InnerText); 
							}
						}
					}
					count += 1;
				}
			}
			xmlDoc = null;
		}
	}

	//共鳴ポイントの取得
	public int GetKyoukaPoint(int rare, bool isEvolution, bool isParallel){
		// Starts at 0, so with no loaded list or no matching entry the result is 0, and
		// multiplying 0 still gives 0.
		int result = 0;
		if(this.KyoukaPointMasterDataList != null){
			for(int i = 0; i < this.KyoukaPointMasterDataList.Length; i++){
				// The first entry matching all three keys wins; later duplicates are never read.
				if(this.KyoukaPointMasterDataList[i].Rare == rare && this.KyoukaPointMasterDataList[i].IsEvolution == isEvolution && this.KyoukaPointMasterDataList[i].IsParallel == isParallel){
					result = this.KyoukaPointMasterDataList[i].KyoukaPoint;
					break;
				}
			}
		}
		// A zero multiplier leaves the base value as it is, while any non-zero value scales it: a
		// base of 10 with a multiplier of 2 returns 20.
		if(this.magnificationt_info_duplicate_enhance_point != 0){
			result *= this.magnificationt_info_duplicate_enhance_point;
		}
		return result;
	}

	//プレイヤー覚醒ポイントを取得
	public long GetKyoukaPoint(){
		// player_point_type and player_point_amount are parallel arrays, so the amount for a type
		// sits at the same index as that type.
		long result = 0;
		if(this.player_point_type != null){
			for(int i = 0; i < this.player_point_type.Length; i++){
				// Only the first ENHANCE entry is used; with none, or with a null type array, the
				// result is 0.
				if(this.player_point_type[i] == (int)PlayerPointType.ENHANCE){
					result = this.player_point_amount[i];
					break;
				}
			}
		}
		return result;
	}

	//バージョンチェック
	public static bool CheckVersion(string version1, string version2){
		// Each version becomes one float: the first segment, padded to three digits, is the
		// integer part, and each later segment, padded to three digits, is appended after the
		// point, so "1.2.3" becomes "001.002003", which is 1.002003.
		float f_version1 = 0f;
		float f_version2 = 0f;
		string[] sp = null;
		string str = null;
		
		sp = version1.Split('.');
		foreach(string val in sp){
			// The null check on str marks the first segment, the only one followed by the decimal
			// point.
			if(str == null)	str = string.Format("{0}.", val.PadLeft(3, '0'));
			else			str += val.PadLeft(3, '0');
		}
		f_version1 = float.Parse(str);
		// Resetting str to null is needed so that the second version's first segment again takes
		// the integer-part branch.
		sp = null; str = null;
		
		sp = version2.Split('.');
		foreach(string val in sp){
			if(str == null)	str = string.Format("{0}.", val.PadLeft(3, '0'));
			else			str += val.PadLeft(3, '0');
		}
		f_version2 = float.Parse(str);
		sp = null; str = null;
		
		// Returns true only when version1 is strictly lower, e.g. "1.2.3" (1.002003) against
		// "1.10.0" (1.010000) gives true; equal versions give false.
		return(f_version1 < f_version2);
	}
}
