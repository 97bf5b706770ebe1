// Stand-in of the game server: the pids the client sends, the players' state, and the rules of what the real server decides.
//
// What a request decides is stored and answered from then on (names, title, skills, decks, options, presents received
// and deleted, story cleared, coins and points spent). What the real server decides follows these rules:
// - Accounts: one user and one player per install; a request's is the one its MyNativeUserId header names. A login
//   without a user id (a new install) makes, on a seeded server, a new account from the seed's user and player; else it
//   fails with RECORD_NOT_FOUND and user_create (3002) makes a new user. Load (4000) fails with RECORD_NOT_FOUND until
//   player_create (5000) has made the player from the seed's starter (cards, decks, items, titles, skills, coins,
//   points, presents; the first story paragraph available).
// - Session keys: the bridge's sharedSecurityKey is HMAC-SHA256(server secret, nativeSessionId); the SessionId header is
//   the nativeSessionId of the last login / user_create / login_check_once.
// - Names (player and deck): 1 to 10 characters, no word of ng_words.
// - Coins: spending takes free coins first, then paid; a gacha with paid_coin_flag takes paid coins only.
// - Free soul cards (point type 40): one comes back per 30 minutes after update_time, up to 5 (as the client shows them);
//   spending takes free ones first, then paid (type 41).
// - Gacha draw: the k-th card drawn from a gacha is pool[k mod n] (one counter per gacha); a draw by ticket takes one
//   ticket per card and is refused with NUMBER_SHORT when too few are held.
// - Soul cards after a battle: the k-th soul turned into a card is card k (mod n) of the opponent's deck, units then SP.
// - A card already owned is not added again: its number_of_cards rises by one and the player gets the KyoukaPoint of
//   its rarity (KyoukaPointMasterData) x duplicate_enhance_point as enhance points (type 30). Level limits never change.
// - Enhance: exp += point x enhance_exp, capped at the exp of level 10 (API 0.1); level from the client's
//   CARD_EXP_TABLE; stats = master stats + the client's GameUtil.GetUnitUpParam from level 1.
// - Duel opponent (20000): for the tutorial duel (kind 5) NPC 17, for a story duel (kind 2) its paragraph's NPC, for a
//   free duel (kind 1) the next rival of the seed in turn.
// - Battle end: hp x10, damage x10, ap x10, sp_win x100, first x100, attack x10, critical x50, max(0, 20 - turn) x50;
//   score rank 1 (>= 8000), 2 (>= 4000), 3 (>= 1500), else 4; souls: a win gives min(5, 1 + total / 3000), a loss none;
//   player exp +100 for a win, +30 otherwise (x player_exp); level = 1 + exp / 100. A story duel won clears its
//   paragraph, which keeps its best score rank.
// - PvP opponent (20203): the player the client names (matching_native_user_id) with the deck it names
//   (matching_deck_no). The real server makes one battle of the two players' requests, whose id seeds both clients'
//   battles; here the id is made from what both requests share: (n x 10^5 + the lower player id) x 10^5 + the higher,
//   n = the PvP battles this player began against that id.
// - PvP end: wins and wins in a row are counted; a free (arena) battle gives 30 arena points for a win, else 10; room
//   battles give none.
// - Story: clearing a paragraph makes the next one available (same section, else next section, else next chapter);
//   its first clear sends its rewards to the present box.
// - Login bonus: the first home load (4100) of a day counts one day (after the last day it starts again) and sends that
//   day's rewards to the present box.
// - Ranking: the player's score of a day / week (from Monday) / month is the sum of its three best battle scores in it
//   (my_high_score_1..3), "last" the period before; rivals' scores are fixed in the seed; rank = place by score (unranked = 0).
// - Auto deck: the 4 owned units with the highest hp + front_atp + rear_atp + agility and the owned SP card of highest
//   rarity, then level.
// - Arena exchange limit type 1: total_buyable_count per day.
// - Billing: a deposit (50040) of a trans id given by 50020 adds the product's paid and free coins.
// - Age check (50000): a birth year-month after this month is refused with CESA_AGE_LIMIT_OVER and not stored.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Xml;

namespace GameServerStandIn
{
	sealed class Handlers
	{
		/// <summary>A reply: records in order, and the session id to send back (null: the request's).</summary>
		public sealed class Reply
		{
			public readonly List<KeyValuePair<int, JsonObject>> Records = new List<KeyValuePair<int, JsonObject>>();
			public string Session;

			public Reply Add(int id, JsonObject record)
			{
				Records.Add(new KeyValuePair<int, JsonObject>(id, record));
				return this;
			}

			public Reply Done(int id, ResultCode code = ResultCode.SUCCESS)
			{
				return Add(id, new JsonObject { ["result"] = (int)code });
			}
		}

		static readonly long[] CardExp = { 0, 200, 700, 1900, 4200, 8000, 13700, 21700, 32400, 46200 };

		readonly object gate = new object();
		readonly string statePath;
		readonly Dictionary<int, XmlElement> unitMaster = new Dictionary<int, XmlElement>();
		readonly Dictionary<int, XmlElement> spMaster = new Dictionary<int, XmlElement>();
		readonly Dictionary<int, int> kyoukaPoint = new Dictionary<int, int>();
		readonly string baseUrl;
		readonly string clientVersion;
		readonly JsonObject state;

		/// <summary>
		/// The state kept in statePath; a fresh one is the world of data/seed.json, with the user and player of
		/// data/seed-{seed}.json, when seed names one, as the seed of each new install's account. baseUrl is
		/// http://127.0.0.1:PORT, clientVersion the one reported.
		/// </summary>
		public Handlers(string data, string statePath, string seed, string baseUrl, string clientVersion)
		{
			this.statePath = statePath;
			this.baseUrl = baseUrl;
			this.clientVersion = clientVersion;
			foreach (XmlElement e in Master(data, "UnitMasterData.xml", "UnitData")) {
				unitMaster[int.Parse(e["UnitID"].InnerText)] = e;
			}
			foreach (XmlElement e in Master(data, "SPCardMasterData.xml", "SPCardData")) {
				spMaster[int.Parse(e["SPCardID"].InnerText)] = e;
			}
			foreach (XmlElement e in Master(data, "KyoukaPointMasterData.xml", "KyoukaPointData")) {
				kyoukaPoint[int.Parse(e["Rare"].InnerText)] = int.Parse(e["KyoukaPoint"].InnerText);
			}
			if (File.Exists(statePath)) {
				state = (JsonObject)JsonNode.Parse(File.ReadAllText(statePath));
				return;
			}
			state = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(data, "seed.json")));
			state["secret"] = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
			state["next_id"] = 1001;
			state["accounts"] = new JsonArray();
			if (!string.IsNullOrEmpty(seed)) {
				state["seed_account"] = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "seed-" + seed + ".json")));
			}
			Save();
		}

		/// <summary>The account of a new install on a seeded server: the seed's user and player, with its coins, points, story cleared and scores.</summary>
		void SeedAccount()
		{
			JsonObject file = (JsonObject)state["seed_account"];
			NewAccount(file["user"]);
			JsonObject create = (JsonObject)file["create_player"];
			CreatePlayer(S(create["name"]), (JsonArray)create["avatar_parts_id_list"]);
			Player["free_coins"] = L(create["free_coins"]);
			Player["paid_coins"] = L(create["paid_coins"]);
			foreach (JsonObject point in Objects(create["points"])) {
				Point(I(point["type"]))["amount"] = L(point["amount"]);
				Point(I(point["type"]))["update_time"] = Now - L(point["minutes_ago"]) * 60;
			}
			foreach (JsonNode cleared in (JsonArray)create["cleared_paragraphs"] ?? new JsonArray()) {
				ClearParagraph(I(cleared[0]), I(cleared[1]), I(cleared[2]), I(cleared[3]));
			}
			foreach (JsonObject score in Objects(create["scores"])) {
				((JsonArray)Player["scores"]).Add(new JsonObject { ["time"] = Now - L(score["days_ago"]) * 86400, ["score"] = L(score["score"]) });
			}
		}

		static IEnumerable<XmlElement> Master(string data, string file, string tag)
		{
			XmlDocument xml = new XmlDocument();
			xml.Load(Path.Combine(data, "master", file));
			return xml.GetElementsByTagName(tag).Cast<XmlElement>();
		}

		/// <summary>The account of the request being answered: its user and player.</summary>
		JsonObject account;

		JsonObject Player => account?["player"] as JsonObject;

		JsonObject User => account?["user"] as JsonObject;

		static readonly System.Text.Json.JsonSerializerOptions stateJson = new System.Text.Json.JsonSerializerOptions(GameServer.jsonOptions) { WriteIndented = true };

		void Save()
		{
			File.WriteAllText(statePath + ".tmp", state.ToJsonString(stateJson));
			File.Move(statePath + ".tmp", statePath, true);
		}

		#region Helpers

		static long L(JsonNode node)
		{
			return node == null ? 0 : long.Parse(node.ToJsonString(), CultureInfo.InvariantCulture);
		}

		static int I(JsonNode node)
		{
			return (int)L(node);
		}

		static string S(JsonNode node)
		{
			return node?.GetValue<string>();
		}

		static IEnumerable<JsonObject> Objects(JsonNode array)
		{
			return array == null ? Enumerable.Empty<JsonObject>() : ((JsonArray)array).Cast<JsonObject>();
		}

		static JsonArray Copy(IEnumerable<JsonNode> items)
		{
			return new JsonArray(items.Select(n => n.DeepClone()).ToArray());
		}

		static JsonArray Longs(IEnumerable<long> items)
		{
			return new JsonArray(items.Select(n => (JsonNode)n).ToArray());
		}

		static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

		static JsonObject ServerTime() => new JsonObject { ["result"] = 0, ["server_time"] = Now };

		long NextId()
		{
			long id = L(state["next_id"]);
			state["next_id"] = id + 1;
			return id;
		}

		/// <summary>A text field as the client reads it with EncodeAes.DecryptURLString.</summary>
		static string Txt(string text)
		{
			return EncodeAes.EncryptString(text, EncodeAes.eEncodeType.URLSafe);
		}

		/// <summary>A copy of seed data with {base} made this server's address.</summary>
		JsonNode Urls(JsonNode node)
		{
			return JsonNode.Parse(node.ToJsonString().Replace("{base}", baseUrl));
		}

		static int Attr(XmlElement master, string name)
		{
			return master[name] == null || master[name].InnerText.Length == 0 ? 0 : int.Parse(master[name].InnerText);
		}

		static int LevelOf(long exp)
		{
			int level = 1;
			while (level < CardExp.Length && CardExp[level] <= exp) {
				level++;
			}
			return level;
		}

		static JsonObject Coins(JsonObject player)
		{
			return new JsonObject { ["coin_info"] = CoinInfo(player) };
		}

		static JsonObject CoinInfo(JsonObject player)
		{
			long paid = L(player["paid_coins"]), free = L(player["free_coins"]);
			return new JsonObject { ["has_coins"] = paid + free, ["has_paid_coins"] = paid, ["has_free_coins"] = free };
		}

		JsonObject PointRecord()
		{
			return new JsonObject { ["player_point_list"] = Player["points"].DeepClone() };
		}

		JsonObject Point(int type)
		{
			return Objects(Player["points"]).First(p => I(p["type"]) == type);
		}

		/// <summary>Spends free soul cards (with the ones come back since update_time, keeping the part of 30 minutes already run), then paid ones.</summary>
		void SpendSouls(Grant grant, long count)
		{
			grant.PointsChanged = true;
			JsonObject free = Point((int)PlayerPointType.SOUL_CARD_FREE), paid = Point((int)PlayerPointType.SOUL_CARD_PAID);
			long amount = L(free["amount"]), time = L(free["update_time"]), back = (Now - time) / 1800, have = Math.Min(5, amount + back);
			long fromFree = Math.Min(have, count);
			free["amount"] = have - fromFree;
			free["update_time"] = amount + back >= 5 ? Now : time + back * 1800;
			paid["amount"] = L(paid["amount"]) - (count - fromFree);
		}

		void SpendCoins(Grant grant, long price, bool paidOnly)
		{
			grant.CoinsChanged = true;
			JsonObject p = Player;
			long fromFree = paidOnly ? 0 : Math.Min(L(p["free_coins"]), price);
			p["free_coins"] = L(p["free_coins"]) - fromFree;
			p["paid_coins"] = L(p["paid_coins"]) - (price - fromFree);
		}

		ResultCode CheckName(string name, ResultCode tooShort = ResultCode.PLAYER_NAME_SHORT, ResultCode tooLong = ResultCode.PLAYER_NAME_LONG, ResultCode ngWord = ResultCode.PLAYER_NAME_NG_WORD)
		{
			if (string.IsNullOrWhiteSpace(name)) {
				return tooShort;
			}
			if (new StringInfo(name).LengthInTextElements > I(state["starter"]["name_max_length"])) {
				return tooLong;
			}
			if (((JsonArray)state["ng_words"]).Any(w => name.Contains(S(w)))) {
				return ngWord;
			}
			return ResultCode.SUCCESS;
		}

		#endregion

		#region Cards

		JsonObject NewUnit(int unitId, int level)
		{
			JsonObject unit = BattleUnit(unitId, level, NextId());
			unit["exp"] = CardExp[level - 1];
			unit["is_locked"] = 0;
			unit["is_new"] = 1;
			unit["number_of_cards"] = 1;
			unit["number_of_use"] = 0;
			unit["create_time"] = Now;
			return unit;
		}

		/// <summary>A unit as a battle sees it: master data and the stats of its level.</summary>
		JsonObject BattleUnit(int unitId, int level, long uniqId)
		{
			XmlElement m = unitMaster[unitId];
			JsonObject unit = new JsonObject {
				["unit_uniq_id"] = uniqId, ["unit_id"] = unitId, ["level"] = level, ["rarity"] = Attr(m, "Rarity"), ["attr_id"] = Attr(m, "AttributeType"),
				["race_id"] = Attr(m, "RaceType"), ["level_up_type"] = Attr(m, "LevelupType"), ["ap"] = Attr(m, "AP"),
			};
			Stats(unit);
			return unit;
		}

		void Stats(JsonObject unit)
		{
			XmlElement m = unitMaster[I(unit["unit_id"])];
			int level = I(unit["level"]);
			var stats = new[] { ("hp", "HP"), ("front_atp", "FrontAttack"), ("rear_atp", "RearAttack"), ("agility", "Speed") };
			for (int k = 0; k < stats.Length; k++) {
				unit[stats[k].Item1] = Attr(m, stats[k].Item2) + GameUtil.GetUnitUpParam(1, level, Attr(m, "LevelupType"), k);
			}
		}

		JsonObject NewSp(int spId, int level)
		{
			return new JsonObject {
				["sp_uniq_id"] = NextId(), ["sp_id"] = spId, ["level"] = level, ["exp"] = CardExp[level - 1], ["is_locked"] = 0,
				["is_new"] = 1, ["number_of_cards"] = 1, ["number_of_use"] = 0, ["rarity"] = Attr(spMaster[spId], "Rarity"), ["create_time"] = Now,
			};
		}

		/// <summary>What one request gives, and the records that tell the client.</summary>
		sealed class Grant
		{
			public readonly JsonArray AddUnits = new JsonArray(), AddSps = new JsonArray(), DupUnits = new JsonArray(), DupSps = new JsonArray();
			public readonly JsonArray UnitCards = new JsonArray(), SpCards = new JsonArray(), AddItems = new JsonArray(), Items = new JsonArray();
			public bool CoinsChanged, PointsChanged;
		}

		void Give(Grant grant, int type, int id, int level, long amount)
		{
			JsonObject p = Player;
			switch (type) {
			case 10:
			case 11:
				for (long n = 0; n < amount; n++) {
					bool unit = type == 10;
					string key = unit ? "unit_id" : "sp_id";
					JsonObject owned = Objects(p[unit ? "units" : "sps"]).FirstOrDefault(c => I(c[key]) == id);
					if (owned == null) {
						JsonObject card = unit ? NewUnit(id, Math.Max(1, level)) : NewSp(id, Math.Max(1, level));
						((JsonArray)p[unit ? "units" : "sps"]).Add(card);
						(unit ? grant.AddUnits : grant.AddSps).Add(card.DeepClone());
						continue;
					}
					owned["number_of_cards"] = I(owned["number_of_cards"]) + 1;
					(unit ? grant.DupUnits : grant.DupSps).Add(id);
					(unit ? grant.UnitCards : grant.SpCards).Add(new JsonObject {
						[unit ? "unit_uniq_id" : "sp_uniq_id"] = L(owned[unit ? "unit_uniq_id" : "sp_uniq_id"]),
						["number_of_cards"] = I(owned["number_of_cards"]), ["is_level_limit_update"] = 0,
					});
					JsonObject enhance = Point((int)PlayerPointType.ENHANCE);
					enhance["amount"] = L(enhance["amount"]) + kyoukaPoint[I(owned["rarity"])] * I(state["magnificationt_info"]["duplicate_enhance_point"]);
					grant.PointsChanged = true;
				}
				break;
			case 20:
				JsonObject have = Objects(p["items"]).FirstOrDefault(b => I(b["item_id"]) == id);
				if (have == null) {
					have = new JsonObject { ["item_uniq_id"] = NextId(), ["item_id"] = id, ["amount"] = amount, ["is_new"] = 1 };
					((JsonArray)p["items"]).Add(have);
					grant.AddItems.Add(have.DeepClone());
				} else {
					have["amount"] = L(have["amount"]) + amount;
					grant.Items.Add(new JsonObject { ["item_uniq_id"] = L(have["item_uniq_id"]), ["amount"] = L(have["amount"]) });
				}
				break;
			case 31:
				((JsonArray)p["avatar_parts"]).Add(new JsonObject { ["avatar_parts_uniq_id"] = NextId(), ["avatar_parts_id"] = id, ["is_locked"] = 0, ["is_new"] = 1 });
				break;
			case 40:
				p["free_coins"] = L(p["free_coins"]) + amount;
				grant.CoinsChanged = true;
				break;
			case 50:
				JsonObject point = Point(id);
				point["amount"] = L(point["amount"]) + amount;
				grant.PointsChanged = true;
				break;
			}
		}

		void Emit(Reply reply, Grant grant)
		{
			if (grant.AddUnits.Count > 0) reply.Add(6000, new JsonObject { ["unit_info_list"] = grant.AddUnits });
			if (grant.DupUnits.Count > 0) reply.Add(6001, new JsonObject { ["unit_id_list"] = grant.DupUnits }).Add(6060, new JsonObject { ["unit_number_of_cards_list"] = grant.UnitCards });
			if (grant.AddSps.Count > 0) reply.Add(7000, new JsonObject { ["sp_info_list"] = grant.AddSps });
			if (grant.DupSps.Count > 0) reply.Add(7001, new JsonObject { ["sp_id_list"] = grant.DupSps }).Add(7060, new JsonObject { ["sp_number_of_cards_list"] = grant.SpCards });
			if (grant.AddItems.Count > 0) reply.Add(9000, new JsonObject { ["item_info_list"] = grant.AddItems });
			if (grant.Items.Count > 0) reply.Add(9010, new JsonObject { ["item_amount_list"] = grant.Items });
			if (grant.CoinsChanged) reply.Add(5007, Coins(Player));
			if (grant.PointsChanged) reply.Add(5008, PointRecord());
		}

		void SendPresent(JsonNode asset, string message, string sender)
		{
			JsonObject present = (JsonObject)asset.DeepClone();
			present["present_uniq_id"] = NextId();
			present["message"] = message;
			present["sender_name"] = sender;
			present["send_time"] = Now;
			present["expire_time"] = Now + 86400L * I(state["starter"]["present_days"]);
			present["received"] = false;
			((JsonArray)Player["presents"]).Add(present);
		}

		static string AssetName(int type, int id, long amount)
		{
			string name = type == 10 ? "ユニットカード" : type == 11 ? "SPカード" : type == 20 ? "アイテム" : type == 40 ? "ピリオドコイン" : id == 30 ? "強化ポイント" : "ソウルカード";
			return name + " x" + amount;
		}

		#endregion

		#region Records

		JsonObject UserInfo()
		{
			return new JsonObject { ["user_info"] = User.DeepClone() };
		}

		JsonObject AvatarPaths(JsonNode parts)
		{
			string dir = "/" + string.Join("-", ((JsonArray)parts).Select(n => L(n)));
			JsonObject paths = new JsonObject();
			for (int i = 1; i <= 3; i++) {
				paths["avatar_image_path_full_" + i] = dir + "/full_" + i + "_256x512.png";
				paths["avatar_image_path_duel_" + i] = dir + "/duel_" + i + "_256x256.png";
				paths["avatar_image_path_list_" + i] = dir + "/list_" + i + "_128x128.png";
			}
			return paths;
		}

		JsonObject PlayerRecord()
		{
			JsonObject p = Player;
			return new JsonObject {
				["player_info"] = new JsonObject {
					["native_user_id"] = L(p["native_user_id"]), ["player_id"] = S(p["player_id"]), ["name"] = Txt(S(p["name"])),
					["level"] = I(p["level"]), ["exp"] = L(p["exp"]), ["is_level_plus"] = I(p["is_level_plus"]), ["title_uniq_id"] = L(p["title_uniq_id"]),
					["player_skill_uniq_ids"] = p["player_skill_uniq_ids"].DeepClone(),
					["avatar_parts_uniq_ids"] = Longs(Objects(p["avatar_parts"]).Select(a => L(a["avatar_parts_uniq_id"]))),
					["main_deck_no"] = I(p["main_deck_no"]), ["player_max_variable_list"] = p["max_variables"].DeepClone(),
					["player_point_list"] = p["points"].DeepClone(), ["player_flag_list"] = p["flags"].DeepClone(), ["coin_info"] = CoinInfo(p),
				},
				["player_result"] = new JsonObject { ["native_user_id"] = L(p["native_user_id"]) },
				["player_setting_info"] = new JsonObject { ["push_notification"] = I(p["push_notification"]) },
				["pvp_info"] = p["pvp"].DeepClone(),
			};
		}

		JsonArray Decks()
		{
			return new JsonArray(Objects(Player["decks"]).Select(d => (JsonNode)new JsonObject {
				["deck_no"] = I(d["deck_no"]), ["name"] = Txt(S(d["name"])),
				["unit_uniq_id_list"] = d["unit_uniq_id_list"].DeepClone(), ["sp_uniq_id_list"] = d["sp_uniq_id_list"].DeepClone(),
			}).ToArray());
		}

		JsonArray Presents()
		{
			return new JsonArray(Objects(Player["presents"]).Where(p => !p["received"].GetValue<bool>()).Select(p => (JsonNode)PresentRecord(p)).ToArray());
		}

		static JsonObject PresentRecord(JsonObject p)
		{
			DateTime send = DateTimeOffset.FromUnixTimeSeconds(L(p["send_time"])).LocalDateTime;
			DateTime expire = DateTimeOffset.FromUnixTimeSeconds(L(p["expire_time"])).LocalDateTime;
			return new JsonObject {
				["present_uniq_id"] = L(p["present_uniq_id"]), ["asset_type"] = I(p["asset_type"]), ["asset_id"] = I(p["asset_id"]),
				["level"] = I(p["level"]), ["amount"] = L(p["amount"]), ["message"] = Txt(S(p["message"])), ["sender_name"] = Txt(S(p["sender_name"])),
				["send_date"] = Txt(send.ToString("yyyy/MM/dd HH:mm")), ["expire_date"] = Txt(expire.ToString("yyyy/MM/dd HH:mm")), ["expire_time"] = L(p["expire_time"]),
			};
		}

		/// <summary>The story as the client sees it: chapters, sections and paragraphs with an available or cleared paragraph.</summary>
		JsonObject Story()
		{
			List<JsonObject> seen = Objects(Player["paragraphs"]).Where(p => I(p["paragraph_status"]) >= (int)StoryParagraphStatus.AVAILABLE).ToList();
			JsonArray chapters = new JsonArray(), sections = new JsonArray(), paragraphs = new JsonArray();
			foreach (JsonObject chapter in Objects(state["story"]["chapters"])) {
				List<JsonObject> inChapter = seen.Where(p => I(p["chapter_id"]) == I(chapter["chapter_id"])).ToList();
				if (inChapter.Count == 0) {
					continue;
				}
				JsonObject c = (JsonObject)Urls(chapter);
				c["story_chapter_type"] = I(chapter["chapter_type"]);
				c["is_new"] = inChapter.All(p => I(p["number_of_clear"]) == 0) ? 1 : 0;
				chapters.Add(c);
				foreach (int section in inChapter.Select(p => I(p["section_id"])).Distinct()) {
					List<JsonObject> all = Objects(Player["paragraphs"]).Where(p => I(p["chapter_id"]) == I(chapter["chapter_id"]) && I(p["section_id"]) == section).ToList();
					sections.Add(new JsonObject {
						["chapter_id"] = I(chapter["chapter_id"]), ["section_id"] = section,
						["is_new"] = all.All(p => I(p["number_of_clear"]) == 0) ? 1 : 0,
						["is_cleared"] = all.All(p => I(p["paragraph_status"]) == (int)StoryParagraphStatus.CLEAR) ? 1 : 0,
					});
				}
				foreach (JsonObject p in inChapter) {
					JsonObject record = (JsonObject)p.DeepClone();
					JsonObject world = StoryParagraph(I(p["chapter_id"]), I(p["section_id"]), I(p["paragraph_id"]));
					foreach (string key in new[] { "paragraph_type", "npc_id", "npc_level", "asset_info_list" }) {
						record[key] = world[key].DeepClone();
					}
					record["use_soul_card_lineup_url"] = baseUrl + "/web/soul/npc/" + I(world["npc_id"]);
					paragraphs.Add(record);
				}
			}
			return new JsonObject { ["story_chapter_info_list"] = chapters, ["story_section_info_list"] = sections, ["story_paragraph_info_list"] = paragraphs };
		}

		JsonObject StoryParagraph(int chapter, int section, int paragraph)
		{
			return Objects(state["story"]["paragraphs"]).First(p => I(p["chapter_id"]) == chapter && I(p["section_id"]) == section && I(p["paragraph_id"]) == paragraph);
		}

		/// <summary>Story records for what changed since before: add (15000-15002) for what is new, update (15003-15005) otherwise.</summary>
		void StoryChanges(Reply reply, JsonObject before)
		{
			JsonObject after = Story();
			string[] lists = { "story_chapter_info_list", "story_section_info_list", "story_paragraph_info_list" };
			string[][] keys = { new[] { "chapter_id" }, new[] { "chapter_id", "section_id" }, new[] { "chapter_id", "section_id", "paragraph_id" } };
			for (int i = 0; i < 3; i++) {
				JsonArray added = new JsonArray(), changed = new JsonArray();
				foreach (JsonObject item in Objects(after[lists[i]])) {
					string id = string.Join(",", keys[i].Select(k => I(item[k])));
					JsonObject old = Objects(before[lists[i]]).FirstOrDefault(o => string.Join(",", keys[i].Select(k => I(o[k]))) == id);
					if (old == null) {
						added.Add(item.DeepClone());
					} else if (old.ToJsonString() != item.ToJsonString()) {
						changed.Add(item.DeepClone());
					}
				}
				if (added.Count > 0) reply.Add(15000 + i, new JsonObject { [lists[i]] = added });
				if (changed.Count > 0) reply.Add(15003 + i, new JsonObject { [lists[i]] = changed });
			}
		}

		/// <summary>Marks a paragraph cleared, opens the next one and sends its first-clear rewards to the present box.</summary>
		void ClearParagraph(int chapter, int section, int paragraph, int scoreRank)
		{
			List<JsonObject> all = Objects(Player["paragraphs"]).ToList();
			int at = all.FindIndex(p => I(p["chapter_id"]) == chapter && I(p["section_id"]) == section && I(p["paragraph_id"]) == paragraph);
			JsonObject p = all[at];
			if (I(p["number_of_clear"]) == 0) {
				foreach (JsonObject asset in Objects(StoryParagraph(chapter, section, paragraph)["asset_info_list"])) {
					SendPresent(asset, AssetName(I(asset["asset_type"]), I(asset["asset_id"]), L(asset["amount"])) + "$ストーリー クリア報酬", "ストーリー");
				}
			}
			p["paragraph_status"] = (int)StoryParagraphStatus.CLEAR;
			p["number_of_clear"] = I(p["number_of_clear"]) + 1;
			if (scoreRank > 0 && (I(p["score_rank"]) == 0 || scoreRank < I(p["score_rank"]))) {
				p["score_rank"] = scoreRank;
			}
			if (at + 1 < all.Count && I(all[at + 1]["paragraph_status"]) < (int)StoryParagraphStatus.AVAILABLE) {
				all[at + 1]["paragraph_status"] = (int)StoryParagraphStatus.AVAILABLE;
			}
		}

		JsonArray BattleUnits(JsonNode units, long owner)
		{
			int n = 0;
			return new JsonArray(Objects(units).Select(u => (JsonNode)BattleUnit(I(u["unit_id"]), I(u["level"]), owner * 100 + ++n)).ToArray());
		}

		JsonArray BattleSps(JsonNode sps, long owner)
		{
			return new JsonArray(Objects(sps).Select(s => (JsonNode)new JsonObject {
				["sp_uniq_id"] = owner * 100 + 50 + I(s["sp_id"]), ["sp_id"] = I(s["sp_id"]), ["level"] = I(s["level"]), ["rarity"] = Attr(spMaster[I(s["sp_id"])], "Rarity"),
			}).ToArray());
		}

		JsonArray BattleSkills(JsonNode skills, long owner)
		{
			int n = 0;
			return new JsonArray(Objects(skills).Select(s => {
				JsonObject skill = (JsonObject)s.DeepClone();
				skill["player_skill_uniq_id"] = owner * 100 + 80 + ++n;
				return (JsonNode)skill;
			}).ToArray());
		}

		/// <summary>The opponent of a battle: an NPC ("npc") or a rival of the seed ("rival").</summary>
		JsonObject Opponent(string kind, long id)
		{
			return Objects(state[kind == "npc" ? "npcs" : "rivals"]).First(o => L(o[kind == "npc" ? "npc_id" : "native_user_id"]) == id);
		}

		/// <summary>A player as others see it (a PvP opponent, a ranked player), with the cards of one of its decks.</summary>
		JsonObject Me(JsonObject p, int deckNo)
		{
			JsonObject deck = Objects(p["decks"]).First(d => I(d["deck_no"]) == deckNo);
			return new JsonObject {
				["native_user_id"] = L(p["native_user_id"]), ["player_id"] = S(p["player_id"]), ["name"] = S(p["name"]), ["level"] = I(p["level"]),
				["title_id"] = I(Objects(p["titles"]).First(t => L(t["title_uniq_id"]) == L(p["title_uniq_id"]))["title_id"]), ["avatar_parts_id_list"] = p["avatar_parts_id_list"].DeepClone(),
				["units"] = Copy(((JsonArray)deck["unit_uniq_id_list"]).Select(u => (JsonNode)Objects(p["units"]).First(c => L(c["unit_uniq_id"]) == L(u)))),
				["sps"] = Copy(((JsonArray)deck["sp_uniq_id_list"]).Select(s => (JsonNode)Objects(p["sps"]).First(c => L(c["sp_uniq_id"]) == L(s)))),
				["skills"] = Copy(Objects(p["skills"]).Where(s => ((JsonArray)p["player_skill_uniq_ids"]).Any(u => L(u) == L(s["player_skill_uniq_id"])))),
			};
		}

		/// <summary>Record 20002: the opponent of a battle, an NPC ("npc"), a rival of the seed ("rival") or a player ("player").</summary>
		JsonObject BattleOpponent(JsonObject who, string type, long id)
		{
			return new JsonObject {
				["battle_player_info"] = Summary(who, type == "npc"), ["battle_player_result"] = new JsonObject { ["native_user_id"] = id },
				["battle_unit_info_list"] = BattleUnits(who["units"], id), ["battle_sp_info_list"] = BattleSps(who["sps"], id),
				["battle_booster_info_list"] = new JsonArray(), ["battle_player_skill_info_list"] = BattleSkills(who["skills"], id),
				["use_soul_card_lineup_url"] = baseUrl + "/web/soul/" + type + "/" + id,
			};
		}

		JsonObject Summary(JsonObject who, bool npc)
		{
			JsonNode parts = npc ? new JsonArray() : who["avatar_parts_id_list"].DeepClone();
			return new JsonObject {
				["native_user_id"] = npc ? L(who["npc_id"]) : L(who["native_user_id"]), ["player_id"] = npc ? "" : S(who["player_id"]),
				["name"] = Txt(S(who["name"])), ["level"] = I(who["level"]), ["is_level_plus"] = 0, ["title_id"] = I(who["title_id"]),
				["avatar_parts_id_list"] = parts, ["is_npc"] = npc ? 1 : 0, ["last_play_time"] = Txt(DateTime.Now.ToString("yyyy/MM/dd HH:mm")),
				["avatar_image_path_info"] = AvatarPaths(parts),
			};
		}

		#endregion

		#region Calls

		/// <summary>The session bridge: a new nativeSessionId and its sharedSecurityKey.</summary>
		public string Bridge()
		{
			string session = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
			return GameServer.Json(new JsonObject { ["nativeSessionId"] = session, ["sharedSecurityKey"] = SharedKey(session) });
		}

		public string SharedKey(string session)
		{
			lock (gate) {
				byte[] mac = HMACSHA256.HashData(Encoding.UTF8.GetBytes(S(state["secret"])), Encoding.UTF8.GetBytes(session));
				return Convert.ToHexString(mac).ToLowerInvariant().Substring(0, 32);
			}
		}

		public Reply Environment()
		{
			JsonObject urls = new JsonObject { ["api_url"] = baseUrl + "/api", ["static_url"] = baseUrl + "/static", ["avatar_image_url"] = baseUrl + "/avatar" };
			foreach (string page in new[] { "info", "community", "howto", "link", "shikin", "tokutei", "credit" }) {
				urls[page + "_url"] = baseUrl + "/web/" + page;
			}
			return new Reply().Add(2001, new JsonObject { ["result"] = 0, ["environment_info"] = urls });
		}

		/// <summary>The record that carries a request's result: pid + 1, but pid + 2 where pid + 1 carries the data.</summary>
		static readonly Dictionary<int, int> resultIds = new Dictionary<int, int> {
			[14000] = 14002, [15010] = 15012, [21001] = 21003, [21010] = 21012, [25000] = 25002, [29000] = 29002, [50010] = 50012, [50020] = 50022,
		};

		public static Reply Fail(int pid, ResultCode code)
		{
			return new Reply().Done(resultIds.GetValueOrDefault(pid, pid + 1), code);
		}

		public Reply Call(int pid, string param, string userId)
		{
			lock (gate) {
				account = Objects(state["accounts"]).FirstOrDefault(a => L(a["user"]["native_user_id"]).ToString() == userId);
				Reply reply = pid >= 4000 && pid != 5000 && pid != 5005 && Player == null ? Fail(pid, ResultCode.RECORD_NOT_FOUND) : Dispatch(pid, (JsonObject)JsonNode.Parse(param), userId);
				Save();
				return reply;
			}
		}

		Reply Dispatch(int pid, JsonObject q, string userId)
		{
			Reply r = new Reply();
			JsonObject p = Player;
			switch (pid) {
			case 2002:
				return r.Add(2003, ServerTime());
			case 2004:
				return r.Add(2005, new JsonObject { ["result"] = 0, ["android"] = clientVersion });
			case 3000:
				return r.Add(3001, new JsonObject { ["result"] = 0, ["native_token"] = "tok-" + Convert.ToHexString(RandomNumberGenerator.GetBytes(8)).ToLowerInvariant() });
			case 3002:
				r.Session = S(q["native_session_id"]);
				if (User == null) {
					NewAccount(new JsonObject());
				}
				return r.Add(3015, UserInfo()).Done(3003);
			case 3006:
				r.Session = S(q["native_session_id"]);
				if (User == null && string.IsNullOrEmpty(userId) && state["seed_account"] != null) {
					SeedAccount();
				}
				if (User == null) {
					return r.Done(3007, ResultCode.RECORD_NOT_FOUND);
				}
				return r.Add(3015, UserInfo()).Done(3007);
			case 3012:
				r.Session = S(q["native_session_id"]);
				return r.Add(2003, ServerTime()).Done(3013);
			case 4000:
				return Load(r).Done(4001);
			case 4100:
				return LoadForHome(r).Done(4101);
			case 5000:
				return PlayerCreate(r, q);
			case 5003: {
				ResultCode code = CheckName(S(q["name"]));
				if (code == ResultCode.SUCCESS) {
					p["name"] = S(q["name"]);
				}
				return r.Done(5004, code);
			}
			case 5005:
				return r.Done(5006, CheckName(S(q["name"])));
			case 5011:
				Objects(p["titles"]).First(t => L(t["title_uniq_id"]) == L(q["title_uniq_id"]))["is_new"] = 0;
				p["title_uniq_id"] = L(q["title_uniq_id"]);
				return r.Done(5012);
			case 5015:
				p["player_skill_uniq_ids"] = q["player_skill_uniq_ids"].DeepClone();
				return r.Done(5016);
			case 6040:
			case 7040:
				return Enhance(r, pid == 6040, L(q[pid == 6040 ? "base_unit_uniq_id" : "base_sp_uniq_id"]), L(q["point"]));
			case 12000:
				return DeckUpdate(r, q);
			case 12010:
				return DeckAuto(r, q);
			case 12020:
				return r.Done(12021, CheckName(S(q["name"]), ResultCode.DECK_NAME_SHORT, ResultCode.DECK_NAME_LONG, ResultCode.DECK_NAME_NG_WORD));
			case 14000:
				return r.Add(14001, new JsonObject {
					["gacha_info_list"] = Urls(state["gacha"]), ["ticket_item_info"] = Objects(p["items"]).First(x => I(x["item_id"]) == I(state["ticket_item_id"])).DeepClone(),
				}).Done(14002);
			case 14010:
			case 14012:
			case 14014:
				return Gacha(r, pid, I(q["gacha_id"]), I(q["series_id"]));
			case 15010:
				return r.Add(15011, Story()).Done(15012);
			case 15020: {
				JsonObject before = Story();
				ClearParagraph(I(q["chapter_id"]), I(q["section_id"]), I(q["paragraph_id"]), 0);
				StoryChanges(r, before);
				return r.Done(15021);
			}
			case 17100:
				return r.Done(17101).Add(17102, new JsonObject { ["present_info_list"] = Presents() });
			case 17010:
				return PresentReceive(r, q);
			case 17020: {
				List<long> ids = ((JsonArray)q["present_uniq_id_list"]).Select(n => L(n)).ToList();
				JsonArray presents = (JsonArray)p["presents"];
				List<JsonObject> gone = Objects(presents).Where(x => ids.Contains(L(x["present_uniq_id"]))).ToList();
				foreach (JsonObject x in gone) {
					presents.Remove(x);
				}
				return r.Add(17001, new JsonObject { ["present_uniq_id_list"] = Longs(gone.Select(x => L(x["present_uniq_id"]))) }).Done(17021);
			}
			case 20000:
				return BattleStart(r, q);
			case 20003:
			case 20203:
				return BattleExecute(r, pid, q);
			case 20006:
			case 20206:
				return BattleEnd(r, pid, q);
			case 20011:
				return UseSoulCards(r, L(q["battle_uniq_id"]), L(q["amount_of_use"]));
			case 21001:
				return Ranking(r, I(q["ranking_period_type"]), S(q["current_or_last"]) == "last").Done(21003);
			case 21010: {
				JsonArray ranks = new JsonArray();
				for (int period = 1; period <= 3; period++) {
					ranks.Add(new JsonObject { ["ranking_period_type"] = period, ["rank"] = Ranks(period, false).players.FindIndex(x => x.who == null) + 1 });
				}
				return r.Add(21011, new JsonObject { ["ranking_high_score_rank_info_list"] = ranks }).Done(21012);
			}
			case 25000:
				return r.Add(25001, new JsonObject { ["soul_card_shop_product_info_list"] = state["soul_card_shop"].DeepClone() }).Done(25002);
			case 25003: {
				JsonObject product = Objects(state["soul_card_shop"]).First(x => L(x["uniq_id"]) == L(q["uniq_id"]));
				Grant grant = new Grant();
				SpendCoins(grant, L(product["price"]), false);
				Give(grant, 50, (int)PlayerPointType.SOUL_CARD_PAID, 0, L(product["amount"]));
				Emit(r, grant);
				return r.Done(25004);
			}
			case 26000:
				p["push_notification"] = 1;
				return r.Done(26001);
			case 26002:
				p["push_notification"] = 0;
				return r.Done(26003);
			case 26010:
				return r.Done(26011);
			case 28000:
				return r.Done(28001);
			case 29000:
				return r.Add(29001, new JsonObject { ["pvp_arena_point_exchange_lineup_info_list"] = ArenaLineup() }).Done(29002);
			case 29003:
				return ArenaBuy(r, L(q["pvp_arena_point_exchange_lineup_uniq_id"]));
			case 50000:
				if (string.CompareOrdinal(S(q["birth_year_month"]), DateTime.Now.ToString("yyyy-MM")) > 0) {
					return r.Done(50001, ResultCode.CESA_AGE_LIMIT_OVER);
				}
				User["birth_year_month"] = S(q["birth_year_month"]);
				return r.Done(50001);
			case 50010:
				return r.Add(50011, new JsonObject { ["billing_product_info_list"] = Copy(Objects(state["billing_products"]).Where(x => I(x["billing_device_type"]) == I(q["billing_device_type"]))) }).Done(50012);
			case 50020: {
				string trans = "T" + NextId();
				((JsonArray)p["transactions"]).Add(new JsonObject { ["billing_trans_id"] = trans, ["product_id"] = S(q["product_id"]), ["deposited"] = false });
				return r.Add(50021, new JsonObject { ["billing_trans_id"] = trans }).Done(50022);
			}
			case 50040: {
				JsonObject trans = Objects(p["transactions"]).First(t => S(t["billing_trans_id"]) == S(q["billing_trans_id"]));
				JsonObject product = Objects(state["billing_products"]).First(x => S(x["product_id"]) == S(trans["product_id"]));
				trans["deposited"] = true;
				p["paid_coins"] = L(p["paid_coins"]) + L(product["paid_coins"]);
				p["free_coins"] = L(p["free_coins"]) + L(product["free_coins"]);
				return r.Add(5007, Coins(p)).Done(50041);
			}
			}
			return Fail(pid, ResultCode.PROTOCOL_IRREGULARITY);
		}

		/// <summary>A new account with a new user (its player is made later), the request's from then on.</summary>
		void NewAccount(JsonNode userFields)
		{
			account = new JsonObject { ["user"] = new JsonObject { ["native_user_id"] = NextId(), ["birth_year_month"] = S(userFields["birth_year_month"]) } };
			((JsonArray)state["accounts"]).Add(account);
		}

		Reply Load(Reply r)
		{
			JsonObject p = Player;
			r.Add(4002, UserInfo()).Add(4003, PlayerRecord())
				.Add(4004, new JsonObject { ["unit_info_list"] = p["units"].DeepClone() })
				.Add(4005, new JsonObject { ["sp_info_list"] = p["sps"].DeepClone() })
				.Add(4006, new JsonObject { ["booster_info_list"] = p["boosters"].DeepClone() })
				.Add(4007, new JsonObject { ["deck_info_list"] = Decks() })
				.Add(4008, new JsonObject { ["avatar_parts_info_list"] = p["avatar_parts"].DeepClone() })
				.Add(4009, new JsonObject { ["item_info_list"] = p["items"].DeepClone() })
				.Add(4010, new JsonObject { ["title_info_list"] = p["titles"].DeepClone() })
				.Add(4011, new JsonObject { ["present_info_list"] = Presents() })
				.Add(4012, new JsonObject { ["player_skill_info_list"] = p["skills"].DeepClone() })
				.Add(4013, new JsonObject { ["gacha_point_info_list"] = new JsonArray() })
				.Add(4014, Story())
				.Add(4015, new JsonObject { ["friend_info_list"] = new JsonArray(), ["friend_info_request_list"] = new JsonArray(), ["friend_info_receive_list"] = new JsonArray() })
				.Add(4016, new JsonObject { ["analyze_search_count"] = 0, ["analyze_encount_info_list"] = new JsonArray(), ["analyze_receive_info_list"] = new JsonArray() });
			return Home(r).Add(4020, new JsonObject { ["magnificationt_info"] = state["magnificationt_info"].DeepClone() })
				.Add(4021, new JsonObject { ["image_url_info"] = Urls(state["image_url_info"]) })
				.Add(13001, AvatarPaths(p["avatar_parts_id_list"]));
		}

		Reply Home(Reply r)
		{
			return r.Add(4017, new JsonObject { ["info_popup_info_list"] = (JsonArray)Urls(state["info_popups"]) })
				.Add(4018, new JsonObject { ["info_banner_info_list"] = (JsonArray)Urls(state["info_banners"]) })
				.Add(4019, new JsonObject { ["open_event_info"] = Urls(state["open_event_info"]) });
		}

		Reply LoadForHome(Reply r)
		{
			JsonObject p = Player;
			JsonArray shown = new JsonArray();
			string today = DateTime.Now.ToString("yyyy-MM-dd");
			if (S(p["login_bonus_day"]) != today) {
				p["login_bonus_day"] = today;
				foreach (JsonObject bonus in Objects(state["login_bonuses"])) {
					JsonObject mine = Objects(p["login_bonus"]).FirstOrDefault(b => I(b["login_bonus_id"]) == I(bonus["login_bonus_id"]));
					if (mine == null) {
						mine = new JsonObject { ["login_bonus_id"] = I(bonus["login_bonus_id"]), ["count_days"] = 0 };
						((JsonArray)p["login_bonus"]).Add(mine);
					}
					int day = I(mine["count_days"]) % ((JsonArray)bonus["rewards"]).Count + 1;
					mine["count_days"] = day;
					JsonObject reward = Objects(bonus["rewards"]).First(x => I(x["day"]) == day);
					foreach (JsonObject asset in Objects(reward["asset_info_list"])) {
						SendPresent(asset, AssetName(I(asset["asset_type"]), I(asset["asset_id"]), L(asset["amount"])) + "$ログインボーナス " + day + "日目", "ログインボーナス");
					}
					shown.Add(new JsonObject { ["login_bonus_id"] = I(bonus["login_bonus_id"]), ["count_days"] = day, ["login_bonus_reward_info_list"] = bonus["rewards"].DeepClone() });
				}
			}
			return Home(r.Add(4003, PlayerRecord()).Add(4011, new JsonObject { ["present_info_list"] = Presents() }))
				.Add(18001, new JsonObject { ["login_bonus_info_list"] = shown }).Add(5007, Coins(p));
		}

		Reply PlayerCreate(Reply r, JsonObject q)
		{
			if (Player != null) {
				return r.Done(5001, ResultCode.RECORD_ALREADY_EXIST);
			}
			CreatePlayer(S(q["name"]), (JsonArray)q["avatar_parts_id_list"]);
			return Load(r).Done(5001);
		}

		/// <summary>Makes the player from the seed's starter: cards, decks, items, titles, skills, coins, points, presents and story.</summary>
		void CreatePlayer(string name, JsonArray avatarParts)
		{
			JsonObject start = (JsonObject)state["starter"];
			long userId = L(User["native_user_id"]);
			JsonObject p = new JsonObject {
				["native_user_id"] = userId, ["player_id"] = "P" + userId.ToString("D7"), ["name"] = name, ["level"] = 1, ["exp"] = 0, ["is_level_plus"] = 0,
				["avatar_parts_id_list"] = avatarParts.DeepClone(), ["main_deck_no"] = 1, ["paid_coins"] = L(start["paid_coins"]), ["free_coins"] = L(start["free_coins"]),
				["max_variables"] = start["max_variables"].DeepClone(), ["flags"] = new JsonArray(), ["push_notification"] = 0,
				["pvp"] = new JsonObject { ["native_user_id"] = userId, ["win"] = 0, ["c_win"] = 0, ["pvp_arena_point"] = L(start["pvp_arena_point"]) },
				["units"] = new JsonArray(), ["sps"] = new JsonArray(), ["boosters"] = new JsonArray(), ["items"] = new JsonArray(), ["avatar_parts"] = new JsonArray(),
				["presents"] = new JsonArray(), ["login_bonus"] = new JsonArray(), ["battles"] = new JsonArray(), ["scores"] = new JsonArray(), ["transactions"] = new JsonArray(),
				["counters"] = new JsonObject(), ["arena_bought"] = new JsonObject(),
			};
			p["points"] = new JsonArray(Objects(start["points"]).Select(x => (JsonNode)new JsonObject { ["type"] = I(x["type"]), ["amount"] = L(x["amount"]), ["update_time"] = Now }).ToArray());
			account["player"] = p;
			Grant grant = new Grant();
			foreach (JsonObject u in Objects(start["units"])) {
				Give(grant, 10, I(u["unit_id"]), I(u["level"]), 1);
			}
			foreach (JsonObject s in Objects(start["sps"])) {
				Give(grant, 11, I(s["sp_id"]), I(s["level"]), 1);
			}
			foreach (JsonObject b in Objects(start["boosters"])) {
				((JsonArray)p["boosters"]).Add(new JsonObject { ["booster_uniq_id"] = NextId(), ["booster_id"] = I(b["booster_id"]), ["amount"] = L(b["amount"]), ["is_new"] = 0 });
			}
			foreach (JsonObject item in Objects(start["items"])) {
				Give(grant, 20, I(item["item_id"]), 0, L(item["amount"]));
			}
			foreach (JsonNode part in avatarParts) {
				Give(grant, 31, I(part), 0, 1);
			}
			foreach (JsonObject card in Objects(p["units"]).Concat(Objects(p["sps"])).Concat(Objects(p["items"])).Concat(Objects(p["avatar_parts"]))) {
				card["is_new"] = 0;
			}
			p["titles"] = new JsonArray(((JsonArray)start["title_ids"]).Select(t => (JsonNode)new JsonObject { ["title_uniq_id"] = NextId(), ["title_id"] = I(t), ["is_new"] = 0 }).ToArray());
			p["title_uniq_id"] = L(Objects(p["titles"]).First(t => I(t["title_id"]) == I(start["equipped_title"]))["title_uniq_id"]);
			p["skills"] = new JsonArray(Objects(start["skills"]).Select(s => {
				JsonObject skill = (JsonObject)s.DeepClone();
				skill["player_skill_uniq_id"] = NextId();
				skill["is_new"] = 0;
				return (JsonNode)skill;
			}).ToArray());
			p["player_skill_uniq_ids"] = Longs(((JsonArray)start["equipped_skills"]).Select(id => I(id) == 0 ? 0 : L(Objects(p["skills"]).First(s => I(s["player_skill_id"]) == I(id))["player_skill_uniq_id"])));
			Func<int, long> unitUniq = id => L(Objects(p["units"]).First(u => I(u["unit_id"]) == id)["unit_uniq_id"]);
			Func<int, long> spUniq = id => L(Objects(p["sps"]).First(s => I(s["sp_id"]) == id)["sp_uniq_id"]);
			p["decks"] = new JsonArray(Objects(start["decks"]).Select(d => (JsonNode)new JsonObject {
				["deck_no"] = I(d["deck_no"]), ["name"] = S(d["name"]),
				["unit_uniq_id_list"] = Longs(((JsonArray)d["units"]).Select(u => unitUniq(I(u)))), ["sp_uniq_id_list"] = Longs(((JsonArray)d["sp"]).Select(s => spUniq(I(s)))),
			}).ToArray());
			p["paragraphs"] = new JsonArray(Objects(state["story"]["paragraphs"]).Select((x, i) => (JsonNode)new JsonObject {
				["chapter_id"] = I(x["chapter_id"]), ["section_id"] = I(x["section_id"]), ["paragraph_id"] = I(x["paragraph_id"]),
				["paragraph_status"] = i == 0 ? (int)StoryParagraphStatus.AVAILABLE : (int)StoryParagraphStatus.STANDBY, ["number_of_clear"] = 0, ["score_rank"] = 0,
			}).ToArray());
			foreach (JsonObject present in Objects(start["presents"])) {
				JsonObject asset = (JsonObject)present.DeepClone();
				asset.Remove("message");
				asset.Remove("sender_name");
				SendPresent(asset, S(present["message"]), S(present["sender_name"]));
			}
		}

		Reply Enhance(Reply r, bool unit, long uniqId, long point)
		{
			JsonObject card = Objects(Player[unit ? "units" : "sps"]).First(c => L(c[unit ? "unit_uniq_id" : "sp_uniq_id"]) == uniqId);
			JsonObject enhance = Point((int)PlayerPointType.ENHANCE);
			long exp = Math.Min(CardExp[CardExp.Length - 1], L(card["exp"]) + point * I(state["magnificationt_info"]["enhance_exp"]));
			card["exp"] = exp;
			card["level"] = LevelOf(exp);
			if (unit) {
				Stats(card);
			}
			enhance["amount"] = L(enhance["amount"]) - point;
			return r.Add(unit ? 6010 : 7010, new JsonObject { [unit ? "unit_info_list" : "sp_info_list"] = new JsonArray(card.DeepClone()) }).Add(5008, PointRecord()).Done(unit ? 6041 : 7041);
		}

		Reply DeckUpdate(Reply r, JsonObject q)
		{
			JsonObject p = Player;
			JsonObject deck = Objects(p["decks"]).First(d => I(d["deck_no"]) == I(q["deck_no"]));
			deck["name"] = S(q["name"]);
			deck["unit_uniq_id_list"] = q["unit_uniq_id_list"].DeepClone();
			deck["sp_uniq_id_list"] = q["sp_uniq_id_list"].DeepClone();
			return r.Add(4007, new JsonObject { ["deck_info_list"] = Decks() }).Done(12001);
		}

		Reply DeckAuto(Reply r, JsonObject q)
		{
			JsonObject p = Player;
			JsonObject deck = Objects(p["decks"]).First(d => I(d["deck_no"]) == I(q["deck_no"]));
			deck["name"] = S(q["name"]);
			deck["unit_uniq_id_list"] = Longs(Objects(p["units"]).OrderByDescending(u => I(u["hp"]) + I(u["front_atp"]) + I(u["rear_atp"]) + I(u["agility"])).ThenBy(u => L(u["unit_uniq_id"])).Take(4).Select(u => L(u["unit_uniq_id"])));
			deck["sp_uniq_id_list"] = Longs(Objects(p["sps"]).OrderByDescending(s => I(s["rarity"])).ThenByDescending(s => I(s["level"])).ThenBy(s => L(s["sp_uniq_id"])).Take(1).Select(s => L(s["sp_uniq_id"])));
			return r.Add(12011, new JsonObject { ["deck_info"] = Decks().Cast<JsonObject>().First(d => I(d["deck_no"]) == I(deck["deck_no"])).DeepClone() }).Done(12012);
		}

		Reply Gacha(Reply r, int pid, int gachaId, int seriesId)
		{
			JsonObject p = Player;
			JsonObject gacha = Objects(state["gacha"]).First(g => I(g["gacha_id"]) == gachaId);
			JsonObject series = Objects(gacha["gacha_series_info_list"]).First(s => I(s["series_id"]) == seriesId);
			int count = I(series["number_of_assets"]);
			Grant grant = new Grant();
			if (pid == 14010) {
				SpendCoins(grant, I(series["price"]), I(series["paid_coin_flag"]) == 1);
			} else {
				JsonObject ticket = Objects(p["items"]).First(x => I(x["item_id"]) == I(state[pid == 14014 ? "recovery_ticket_item_id" : "ticket_item_id"]));
				if (L(ticket["amount"]) < count) {
					return r.Done(pid + 1, ResultCode.NUMBER_SHORT);
				}
				ticket["amount"] = L(ticket["amount"]) - count;
				grant.Items.Add(new JsonObject { ["item_uniq_id"] = L(ticket["item_uniq_id"]), ["amount"] = L(ticket["amount"]) });
			}
			JsonArray pool = (JsonArray)gacha["pool"];
			JsonObject counters = (JsonObject)p["counters"];
			string drawn = "gacha_" + gachaId;
			for (int n = 0; n < count; n++) {
				JsonObject card = (JsonObject)pool[(int)(L(counters[drawn]) % pool.Count)];
				counters[drawn] = L(counters[drawn]) + 1;
				Give(grant, I(card["asset_type"]), I(card["asset_id"]), 1, 1);
			}
			Emit(r, grant);
			return r.Done(pid + 1);
		}

		Reply PresentReceive(Reply r, JsonObject q)
		{
			List<long> ids = ((JsonArray)q["present_uniq_id_list"]).Select(n => L(n)).ToList();
			List<JsonObject> presents = Objects(Player["presents"]).Where(x => ids.Contains(L(x["present_uniq_id"])) && !x["received"].GetValue<bool>()).ToList();
			Grant grant = new Grant();
			foreach (JsonObject present in presents) {
				present["received"] = true;
				Give(grant, I(present["asset_type"]), I(present["asset_id"]), I(present["level"]), L(present["amount"]));
			}
			Emit(r, grant);
			return r.Add(17012, new JsonObject { ["present_info_list"] = new JsonArray(presents.Select(x => (JsonNode)PresentRecord(x)).ToArray()) }).Done(17011);
		}

		Reply BattleStart(Reply r, JsonObject q)
		{
			JsonObject p = Player;
			int kind = I(q["battle_kind"]);
			string type = "npc";
			long id;
			if (kind == 5) {
				id = 17;
			} else if (kind == 2) {
				id = L(StoryParagraph(I(q["chapter_id"]), I(q["section_id"]), I(q["paragraph_id"]))["npc_id"]);
			} else {
				JsonArray rivals = (JsonArray)state["rivals"];
				long turn = L(p["counters"]["free_duel"]);
				p["counters"]["free_duel"] = turn + 1;
				type = "rival";
				id = L(rivals[(int)(turn % rivals.Count)]["native_user_id"]);
			}
			p["battle_start"] = new JsonObject { ["battle_kind"] = kind, ["chapter_id"] = I(q["chapter_id"]), ["section_id"] = I(q["section_id"]), ["paragraph_id"] = I(q["paragraph_id"]), ["type"] = type, ["id"] = id };
			return r.Add(20002, BattleOpponent(Opponent(type, id), type, id)).Done(20001);
		}

		Reply BattleExecute(Reply r, int pid, JsonObject q)
		{
			JsonObject p = Player;
			JsonObject battle;
			if (pid == 20203) {
				long other = L(q["matching_native_user_id"]), mine = L(p["native_user_id"]), n = L(p["counters"]["pvp_" + other]);
				p["counters"]["pvp_" + other] = n + 1;
				battle = new JsonObject { ["battle_uniq_id"] = (n * 100000 + Math.Min(mine, other)) * 100000 + Math.Max(mine, other), ["pvp_battle_kind"] = I(q["pvp_battle_kind"]) };
				JsonObject who = Me(Objects(state["accounts"]).Select(a => a["player"] as JsonObject).First(x => x != null && L(x["native_user_id"]) == other), I(q["matching_deck_no"]));
				r.Add(20002, BattleOpponent(who, "player", other));
			} else {
				battle = (JsonObject)p["battle_start"].DeepClone();
				battle["battle_uniq_id"] = NextId();
			}
			((JsonArray)p["battles"]).Add(battle);
			return r.Add(20005, new JsonObject { ["battle_execute_info"] = new JsonObject { ["battle_uniq_id"] = L(battle["battle_uniq_id"]) } }).Done(pid + 1);
		}

		Reply BattleEnd(Reply r, int pid, JsonObject q)
		{
			JsonObject p = Player;
			JsonObject battle = Objects(p["battles"]).First(b => L(b["battle_uniq_id"]) == L(q["battle_uniq_id"]));
			bool win = I(q["battle_result"]) == 1;
			if (pid == 20206) {
				JsonObject pvp = (JsonObject)p["pvp"];
				long point = I(battle["pvp_battle_kind"]) != (int)PvpBattleKind.FREE ? 0 : win ? 30 : 10;
				pvp["win"] = L(pvp["win"]) + (win ? 1 : 0);
				pvp["c_win"] = win ? L(pvp["c_win"]) + 1 : 0;
				pvp["pvp_arena_point"] = L(pvp["pvp_arena_point"]) + point;
				r.Add(20208, new JsonObject { ["battle_end_pvp_arena_point_info"] = new JsonObject { ["base_point"] = point } });
				r.Add(5030, new JsonObject { ["pvp_info"] = pvp.DeepClone() });
			} else {
				long[] parts = { L(q["hp"]) * 10, L(q["damage"]) * 10, L(q["ap"]) * 10, L(q["sp_win"]) * 100, L(q["first"]) * 100, L(q["attack"]) * 10, L(q["critical"]) * 50, Math.Max(0, 20 - L(q["turn"])) * 50 };
				long total = parts.Sum();
				int rank = total >= 8000 ? 1 : total >= 4000 ? 2 : total >= 1500 ? 3 : 4;
				((JsonArray)p["scores"]).Add(new JsonObject { ["time"] = Now, ["score"] = total });
				JsonObject before = Story();
				if (win && I(battle["battle_kind"]) == 2) {
					ClearParagraph(I(battle["chapter_id"]), I(battle["section_id"]), I(battle["paragraph_id"]), rank);
				}
				string[] names = { "hp_score", "damage_score", "ap_score", "sp_win_score", "first_score", "attack_score", "critical_score", "turn_score" };
				JsonObject info = new JsonObject { ["score_rank"] = rank, ["number_of_souls"] = win ? (int)Math.Min(5, 1 + total / 3000) : 0, ["gacha_lineup_url"] = baseUrl + "/web/soul/" + S(battle["type"]) + "/" + L(battle["id"]) };
				for (int i = 0; i < parts.Length; i++) {
					info[names[i]] = parts[i];
				}
				p["exp"] = L(p["exp"]) + (win ? 100 : 30) * I(state["magnificationt_info"]["player_exp"]);
				p["level"] = 1 + (int)(L(p["exp"]) / 100);
				r.Add(20008, new JsonObject { ["battle_end_info"] = info })
					.Add(5009, new JsonObject { ["level"] = I(p["level"]), ["is_level_plus"] = I(p["is_level_plus"]) })
					.Add(5010, new JsonObject { ["exp"] = L(p["exp"]) });
				StoryChanges(r, before);
			}
			return r.Done(pid + 1);
		}

		Reply UseSoulCards(Reply r, long battleId, long amount)
		{
			JsonObject p = Player;
			JsonObject battle = Objects(p["battles"]).First(b => L(b["battle_uniq_id"]) == battleId);
			Grant grant = new Grant();
			SpendSouls(grant, amount);
			JsonObject who = Opponent(S(battle["type"]), L(battle["id"]));
			List<(int, int, int)> lineup = Objects(who["units"]).Select(u => (10, I(u["unit_id"]), I(u["level"]))).Concat(Objects(who["sps"]).Select(s => (11, I(s["sp_id"]), I(s["level"])))).ToList();
			JsonObject counters = (JsonObject)p["counters"];
			for (long n = 0; n < amount; n++) {
				var card = lineup[(int)(L(counters["soul"]) % lineup.Count)];
				counters["soul"] = L(counters["soul"]) + 1;
				Give(grant, card.Item1, card.Item2, 1, 1);
			}
			Emit(r, grant);
			return r.Done(20012);
		}

		/// <summary>The ranking of a period: the players by score (the player as a null entry) and the player's three best scores.</summary>
		(List<(JsonObject who, long score)> players, long[] best) Ranks(int period, bool last)
		{
			DateTime today = DateTime.Today;
			DateTime start = period == 1 ? today : period == 2 ? today.AddDays(-(((int)today.DayOfWeek + 6) % 7)) : new DateTime(today.Year, today.Month, 1);
			if (last) {
				start = period == 1 ? start.AddDays(-1) : period == 2 ? start.AddDays(-7) : start.AddMonths(-1);
			}
			DateTime end = period == 1 ? start.AddDays(1) : period == 2 ? start.AddDays(7) : start.AddMonths(1);
			long from = new DateTimeOffset(start).ToUnixTimeSeconds(), to = new DateTimeOffset(end).ToUnixTimeSeconds();
			long[] best = Objects(Player["scores"]).Where(s => L(s["time"]) >= from && L(s["time"]) < to).Select(s => L(s["score"])).OrderByDescending(x => x).Concat(new long[3]).Take(3).ToArray();
			List<(JsonObject who, long score)> players = Objects(state["rivals"]).Select(x => (x, L(x["scores"][period.ToString()][last ? 1 : 0]))).ToList();
			players.Add((null, best.Sum()));
			return (players.Where(x => x.score > 0).OrderByDescending(x => x.score).ToList(), best);
		}

		Reply Ranking(Reply r, int period, bool last)
		{
			var ranking = Ranks(period, last);
			int place = ranking.players.FindIndex(x => x.who == null);
			JsonArray players = new JsonArray();
			for (int i = 0; i < ranking.players.Count; i++) {
				JsonObject who = ranking.players[i].who ?? Me(Player, I(Player["main_deck_no"]));
				long id = L(who["native_user_id"]);
				players.Add(new JsonObject {
					["player_summary_info"] = Summary(who, false), ["score"] = ranking.players[i].score, ["rank"] = i + 1,
					["battle_unit_info_list"] = BattleUnits(who["units"], id), ["battle_sp_info_list"] = BattleSps(who["sps"], id),
				});
			}
			long myScore = place < 0 ? 0 : ranking.players[place].score;
			return r.Add(21002, new JsonObject {
				["my_rank"] = place + 1, ["my_score"] = myScore,
				["my_high_score_1"] = ranking.best[0], ["my_high_score_2"] = ranking.best[1], ["my_high_score_3"] = ranking.best[2],
				["diff_score"] = place > 0 ? ranking.players[place - 1].score - myScore : 0,
				["ranking_high_score_explain_image_url"] = baseUrl + "/img/ranking_explain_" + period + "_600x800.png",
				["ranking_high_score_reward_list_url"] = baseUrl + "/web/ranking/reward/" + period,
				["ranking_player_info_list"] = players,
			});
		}

		JsonArray ArenaLineup()
		{
			string today = DateTime.Now.ToString("yyyy-MM-dd");
			JsonArray list = new JsonArray();
			foreach (JsonObject item in Objects(state["arena_shop"])) {
				JsonObject one = (JsonObject)item.DeepClone();
				long total = L(item["total_buyable_count"]);
				long bought = L(Player["arena_bought"][today + "_" + L(item["pvp_arena_point_exchange_lineup_uniq_id"])]);
				bool limited = I(item["pvp_arena_point_exchange_limit_type"]) != (int)PvpArenaPointExchangeLimitType.NONE;
				one["remain_buyable_count"] = limited ? Math.Max(0, total - bought) : 0;
				one["sold_out_flag"] = limited && bought >= total ? 1 : 0;
				list.Add(one);
			}
			return list;
		}

		Reply ArenaBuy(Reply r, long lineupId)
		{
			JsonObject p = Player;
			JsonObject item = Objects(state["arena_shop"]).First(x => L(x["pvp_arena_point_exchange_lineup_uniq_id"]) == lineupId);
			JsonObject pvp = (JsonObject)p["pvp"];
			pvp["pvp_arena_point"] = L(pvp["pvp_arena_point"]) - L(item["price"]);
			string key = DateTime.Now.ToString("yyyy-MM-dd") + "_" + lineupId;
			p["arena_bought"][key] = L(p["arena_bought"][key]) + 1;
			Grant grant = new Grant();
			Give(grant, I(item["asset_type"]), I(item["asset_id"]), I(item["level"]), L(item["amount"]));
			Emit(r, grant);
			return r.Add(29005, new JsonObject { ["pvp_arena_point"] = L(pvp["pvp_arena_point"]) }).Done(29004);
		}

		#endregion
	}
}
