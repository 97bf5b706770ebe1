/*
 * Unpacks server response lists, already parsed into Dictionary<string, object> rows and IList
 * arrays, into parallel arrays on gameManagerComponent, one array per field with index i tying the
 * fields of row i together. Most setters replace their target arrays with new ones sized to the
 * incoming list, and a null list leaves the previous arrays untouched. The
 * setAdd/setUpdate/setRemove variants first call a matching Update method on gameManagerComponent
 * while the previous batch is still stored, then overwrite it. setDeckFullAutoUpdateInfo also
 * merges one deck into the stored deck table, either in place or by appending a row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net.Sockets;
using UnityEngine.Networking;

public partial class HttpConnectionManager : Singleton<HttpConnectionManager>
{

	/// <summary>
	/// Stores one deck in the deck_full_auto_update_info_* fields, then merges it into the parallel
	/// deck_info_* arrays, keyed by deck number. If the incoming deck_no is already present, that
	/// row is updated in place; otherwise the deck is appended as a new last row. Nothing is merged
	/// when deck_info_deck_no is still null.
	/// </summary>
	private void setDeckFullAutoUpdateInfo(Dictionary<string, object> deck_info)
	{
		if (deck_info != null)
		{
			// The name is passed through EncodeAes.DecryptURLString, but deck_no is stored as
			// read.
			gameManagerComponent.deck_full_auto_update_info_deck_info_deck_no = getElement(deck_info, "deck_no", 0);
			gameManagerComponent.deck_full_auto_update_info_deck_info_name = EncodeAes.DecryptURLString(getElement(deck_info, "name", (string)null));
			// Dictionary's indexer throws KeyNotFoundException when the key is absent, so the null
			// check below only covers a key that is present with a null value. When the value is
			// null, the stored id array keeps whatever it held from an earlier call.
			IList unit_uniq_id_list = (IList)deck_info["unit_uniq_id_list"];
			if (unit_uniq_id_list != null)
			{
				gameManagerComponent.deck_full_auto_update_info_deck_info_unit_uniq_id_list = new long[unit_uniq_id_list.Count];
				for (int i = 0; i < unit_uniq_id_list.Count; i++)
				{
					// Unboxing needs each element to be a boxed long; a boxed int here would throw
					// InvalidCastException.
					gameManagerComponent.deck_full_auto_update_info_deck_info_unit_uniq_id_list[i] = (long)unit_uniq_id_list[i];
				}
			}
			IList sp_uniq_id_list = (IList)deck_info["sp_uniq_id_list"];
			if (sp_uniq_id_list != null)
			{
				gameManagerComponent.deck_full_auto_update_info_deck_info_sp_uniq_id_list = new long[sp_uniq_id_list.Count];
				for (int j = 0; j < sp_uniq_id_list.Count; j++)
				{
					gameManagerComponent.deck_full_auto_update_info_deck_info_sp_uniq_id_list[j] = (long)sp_uniq_id_list[j];
				}
			}
			// Stored deck number 0 is a real key here, so a deck sent with deck_no 0 matches a row
			// whose number is 0.
			if (gameManagerComponent.deck_info_deck_no != null)
			{
				bool found = false;
				for (int k = 0; k < gameManagerComponent.deck_info_deck_no.Length; k++)
				{
					// Only the first row with a matching number is updated, because of the break
					// below.
					if (gameManagerComponent.deck_info_deck_no[k] == gameManagerComponent.deck_full_auto_update_info_deck_info_deck_no)
					{
						gameManagerComponent.deck_info_name[k] = gameManagerComponent.deck_full_auto_update_info_deck_info_name;
						// Ids are copied value by value into the existing row, so the row keeps
						// its old length and array identity. Any other reference to that row sees
						// the new ids.
						for (int l = 0; l < gameManagerComponent.deck_info_unit_uniq_id_list[k].Length; l++)
						{
							gameManagerComponent.deck_info_unit_uniq_id_list[k][l] = gameManagerComponent.deck_full_auto_update_info_deck_info_unit_uniq_id_list[l];
						}
						for (int m = 0; m < gameManagerComponent.deck_info_sp_uniq_id_list[k].Length; m++)
						{
							gameManagerComponent.deck_info_sp_uniq_id_list[k][m] = gameManagerComponent.deck_full_auto_update_info_deck_info_sp_uniq_id_list[m];
						}
						found = true;
						break;
					}
				}
				// Append path. For example, stored numbers {1, 2} and an incoming deck 3 become
				// {1, 2, 3}, with the new name and id rows in slot 2 of their arrays.
				if (!found)
				{
					// Each temporary is sized from its own old array plus one, so the four arrays
					// stay aligned only if they already had equal lengths.
					int[] deckNos = new int[gameManagerComponent.deck_info_deck_no.Length + 1];
					string[] deckNames = new string[gameManagerComponent.deck_info_name.Length + 1];
					long[][] unitUniqIdRows = new long[gameManagerComponent.deck_info_unit_uniq_id_list.Length + 1][];
					long[][] spUniqIdRows = new long[gameManagerComponent.deck_info_sp_uniq_id_list.Length + 1][];
					for (int i = 0; i < gameManagerComponent.deck_info_deck_no.Length; i++)
					{
						deckNos[i] = gameManagerComponent.deck_info_deck_no[i];
					}
					for (int i = 0; i < gameManagerComponent.deck_info_name.Length; i++)
					{
						deckNames[i] = gameManagerComponent.deck_info_name[i];
					}
					for (int i = 0; i < gameManagerComponent.deck_info_unit_uniq_id_list.Length; i++)
					{
						unitUniqIdRows[i] = gameManagerComponent.deck_info_unit_uniq_id_list[i];
					}
					for (int i = 0; i < gameManagerComponent.deck_info_sp_uniq_id_list.Length; i++)
					{
						spUniqIdRows[i] = gameManagerComponent.deck_info_sp_uniq_id_list[i];
					}
					deckNos[deckNos.Length - 1] = gameManagerComponent.deck_full_auto_update_info_deck_info_deck_no;
					deckNames[deckNames.Length - 1] = gameManagerComponent.deck_full_auto_update_info_deck_info_name;
					// The appended rows are the same array objects as the
					// deck_full_auto_update_info id fields, not copies. A later in-place write to
					// either one shows in both.
					unitUniqIdRows[unitUniqIdRows.Length - 1] = gameManagerComponent.deck_full_auto_update_info_deck_info_unit_uniq_id_list;
					spUniqIdRows[spUniqIdRows.Length - 1] = gameManagerComponent.deck_full_auto_update_info_deck_info_sp_uniq_id_list;
					// The temporaries are copied once more into freshly allocated arrays of the
					// same size, so the stored fields never point at the temporaries.
					gameManagerComponent.deck_info_deck_no = new int[deckNos.Length];
					gameManagerComponent.deck_info_name = new string[deckNames.Length];
					gameManagerComponent.deck_info_unit_uniq_id_list = new long[unitUniqIdRows.Length][];
					gameManagerComponent.deck_info_sp_uniq_id_list = new long[spUniqIdRows.Length][];
					for (int i = 0; i < gameManagerComponent.deck_info_deck_no.Length; i++)
					{
						gameManagerComponent.deck_info_deck_no[i] = deckNos[i];
					}
					for (int i = 0; i < gameManagerComponent.deck_info_name.Length; i++)
					{
						gameManagerComponent.deck_info_name[i] = deckNames[i];
					}
					for (int i = 0; i < gameManagerComponent.deck_info_unit_uniq_id_list.Length; i++)
					{
						gameManagerComponent.deck_info_unit_uniq_id_list[i] = unitUniqIdRows[i];
					}
					for (int i = 0; i < gameManagerComponent.deck_info_sp_uniq_id_list.Length; i++)
					{
						gameManagerComponent.deck_info_sp_uniq_id_list[i] = spUniqIdRows[i];
					}
				}
			}
		}
	}

	/// <summary>
	/// Replaces the four avatar_parts_info arrays with new arrays of list.Count entries, one per
	/// row.
	/// </summary>
	private void setAvatarPartsInfoList(IList avatar_parts_info_list)
	{
		if (avatar_parts_info_list != null)
		{
			int count = avatar_parts_info_list.Count;
			gameManagerComponent.avatar_parts_info_avatar_parts_uniq_id = new long[count];
			gameManagerComponent.avatar_parts_info_avatar_parts_id = new int[count];
			gameManagerComponent.avatar_parts_info_is_locked = new int[count];
			gameManagerComponent.avatar_parts_info_is_new = new int[count];
			for (int i = 0; i < count; i++)
			{
				// The cast throws InvalidCastException for a non-dictionary entry. A null entry
				// passes the cast and is skipped, so that index keeps the array defaults of 0.
				Dictionary<string, object> dictionary = (Dictionary<string, object>)avatar_parts_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.avatar_parts_info_avatar_parts_uniq_id[i] = getElement(dictionary, "avatar_parts_uniq_id", 0L);
					gameManagerComponent.avatar_parts_info_avatar_parts_id[i] = getElement(dictionary, "avatar_parts_id", 0);
					gameManagerComponent.avatar_parts_info_is_locked[i] = getElement(dictionary, "is_locked", 0);
					gameManagerComponent.avatar_parts_info_is_new[i] = getElement(dictionary, "is_new", 0);
				}
			}
		}
	}

	/// <summary>
	/// Same row layout as setAvatarPartsInfoList, but it fills the add_avatar_parts_info arrays and
	/// handles a previous batch first.
	/// </summary>
	private void setAddAvatarPartsInfoList(IList avatar_parts_info_list)
	{
		if (avatar_parts_info_list != null)
		{
			// A non-null add_ array means an earlier batch is still stored. UpdateAvatarPartsInfo
			// runs while the arrays still hold that batch. Moving this call below the reallocation
			// would run it with the new batch in place instead.
			if (gameManagerComponent.add_avatar_parts_info_avatar_parts_uniq_id != null)
			{
				gameManagerComponent.UpdateAvatarPartsInfo();
			}
			int count = avatar_parts_info_list.Count;
			gameManagerComponent.add_avatar_parts_info_avatar_parts_uniq_id = new long[count];
			gameManagerComponent.add_avatar_parts_info_avatar_parts_id = new int[count];
			gameManagerComponent.add_avatar_parts_info_is_locked = new int[count];
			gameManagerComponent.add_avatar_parts_info_is_new = new int[count];
			for (int i = 0; i < count; i++)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)avatar_parts_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.add_avatar_parts_info_avatar_parts_uniq_id[i] = getElement(dictionary, "avatar_parts_uniq_id", 0L);
					gameManagerComponent.add_avatar_parts_info_avatar_parts_id[i] = getElement(dictionary, "avatar_parts_id", 0);
					gameManagerComponent.add_avatar_parts_info_is_locked[i] = getElement(dictionary, "is_locked", 0);
					gameManagerComponent.add_avatar_parts_info_is_new[i] = getElement(dictionary, "is_new", 0);
				}
			}
		}
	}

	/// <summary>
	/// Replaces the item_info arrays. uniq id and amount are read as long, item_id and is_new as
	/// int.
	/// </summary>
	private void setItemInfoList(IList item_info_list)
	{
		if (item_info_list != null)
		{
			int count = item_info_list.Count;
			gameManagerComponent.item_info_item_uniq_id = new long[count];
			gameManagerComponent.item_info_item_id = new int[count];
			gameManagerComponent.item_info_amount = new long[count];
			gameManagerComponent.item_info_is_new = new int[count];
			for (int i = 0; i < count; i++)
			{
				// Null rows are skipped and leave zeros at index i in all four arrays.
				Dictionary<string, object> dictionary = (Dictionary<string, object>)item_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.item_info_item_uniq_id[i] = getElement(dictionary, "item_uniq_id", 0L);
					gameManagerComponent.item_info_item_id[i] = getElement(dictionary, "item_id", 0);
					gameManagerComponent.item_info_amount[i] = getElement(dictionary, "amount", 0L);
					gameManagerComponent.item_info_is_new[i] = getElement(dictionary, "is_new", 0);
				}
			}
		}
	}

	/// <summary>
	/// Like setItemInfoList but writes the add_item_info arrays, after calling UpdateItemInfo when
	/// an earlier add batch is still stored.
	/// </summary>
	private void setAddItemInfoList(IList item_info_list)
	{
		if (item_info_list != null)
		{
			// The check is on the uniq id array only, and the other three add_item_info arrays are
			// assumed to have been set together with it.
			if (gameManagerComponent.add_item_info_item_uniq_id != null)
			{
				gameManagerComponent.UpdateItemInfo();
			}
			int count = item_info_list.Count;
			gameManagerComponent.add_item_info_item_uniq_id = new long[count];
			gameManagerComponent.add_item_info_item_id = new int[count];
			gameManagerComponent.add_item_info_amount = new long[count];
			gameManagerComponent.add_item_info_is_new = new int[count];
			for (int i = 0; i < count; i++)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)item_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.add_item_info_item_uniq_id[i] = getElement(dictionary, "item_uniq_id", 0L);
					gameManagerComponent.add_item_info_item_id[i] = getElement(dictionary, "item_id", 0);
					gameManagerComponent.add_item_info_amount[i] = getElement(dictionary, "amount", 0L);
					gameManagerComponent.add_item_info_is_new[i] = getElement(dictionary, "is_new", 0);
				}
			}
		}
	}

	/// <summary>
	/// Replaces the three title_info arrays, one entry per row, with null rows left at 0.
	/// </summary>
	private void setTitleInfoList(IList title_info_list)
	{
		if (title_info_list != null)
		{
			int count = title_info_list.Count;
			gameManagerComponent.title_info_title_uniq_id = new long[count];
			gameManagerComponent.title_info_title_id = new int[count];
			gameManagerComponent.title_info_is_new = new int[count];
			for (int i = 0; i < count; i++)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)title_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.title_info_title_uniq_id[i] = getElement(dictionary, "title_uniq_id", 0L);
					gameManagerComponent.title_info_title_id[i] = getElement(dictionary, "title_id", 0);
					gameManagerComponent.title_info_is_new[i] = getElement(dictionary, "is_new", 0);
				}
			}
		}
	}

	/// <summary>
	/// Writes the add_title_info arrays. UpdateTitleInfo is called first if a previous batch is
	/// still stored.
	/// </summary>
	private void setAddTitleInfoList(IList title_info_list)
	{
		if (title_info_list != null)
		{
			if (gameManagerComponent.add_title_info_title_uniq_id != null)
			{
				gameManagerComponent.UpdateTitleInfo();
			}
			int count = title_info_list.Count;
			gameManagerComponent.add_title_info_title_uniq_id = new long[count];
			gameManagerComponent.add_title_info_title_id = new int[count];
			gameManagerComponent.add_title_info_is_new = new int[count];
			for (int i = 0; i < count; i++)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)title_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.add_title_info_title_uniq_id[i] = getElement(dictionary, "title_uniq_id", 0L);
					gameManagerComponent.add_title_info_title_id[i] = getElement(dictionary, "title_id", 0);
					gameManagerComponent.add_title_info_is_new[i] = getElement(dictionary, "is_new", 0);
				}
			}
		}
	}

	/// <summary>
	/// Replaces the ten present_info arrays. The four string fields go through
	/// EncodeAes.DecryptURLString, and the numeric fields are stored as read.
	/// </summary>
	private void setPresentInfoList(IList present_info_list)
	{
		if (present_info_list != null)
		{
			int count = present_info_list.Count;
			gameManagerComponent.present_info_present_uniq_id = new long[count];
			gameManagerComponent.present_info_asset_type = new int[count];
			gameManagerComponent.present_info_asset_id = new long[count];
			gameManagerComponent.present_info_level = new int[count];
			gameManagerComponent.present_info_asset_amount = new long[count];
			gameManagerComponent.present_info_message = new string[count];
			gameManagerComponent.present_info_sender_name = new string[count];
			gameManagerComponent.present_info_send_date = new string[count];
			gameManagerComponent.present_info_expire_date = new string[count];
			gameManagerComponent.present_info_expire_time = new long[count];
			for (int i = 0; i < count; i++)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)present_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.present_info_present_uniq_id[i] = getElement(dictionary, "present_uniq_id", 0L);
					gameManagerComponent.present_info_asset_type[i] = getElement(dictionary, "asset_type", 0);
					gameManagerComponent.present_info_asset_id[i] = getElement(dictionary, "asset_id", 0L);
					gameManagerComponent.present_info_level[i] = getElement(dictionary, "level", 0);
					// The server key is "amount", but it is stored in present_info_asset_amount.
					gameManagerComponent.present_info_asset_amount[i] = getElement(dictionary, "amount", 0L);
					gameManagerComponent.present_info_message[i] = EncodeAes.DecryptURLString(getElement(dictionary, "message", (string)null));
					gameManagerComponent.present_info_sender_name[i] = EncodeAes.DecryptURLString(getElement(dictionary, "sender_name", (string)null));
					// send_date and expire_date are kept as decrypted strings, while expire_time
					// is a separate long read without decryption.
					gameManagerComponent.present_info_send_date[i] = EncodeAes.DecryptURLString(getElement(dictionary, "send_date", (string)null));
					gameManagerComponent.present_info_expire_date[i] = EncodeAes.DecryptURLString(getElement(dictionary, "expire_date", (string)null));
					gameManagerComponent.present_info_expire_time[i] = getElement(dictionary, "expire_time", 0L);
				}
			}
		}
	}

	/// <summary>
	/// Same row layout as setPresentInfoList, written to the add_present_info arrays.
	/// </summary>
	private void setAddPresentInfoList(IList present_info_list)
	{
		if (present_info_list != null)
		{
			// UpdatePresentInfo runs while the previous add_present_info batch is still stored.
			// setRemovePresentUniqIdList calls the same method before replacing its own list.
			if (gameManagerComponent.add_present_info_present_uniq_id != null)
			{
				gameManagerComponent.UpdatePresentInfo();
			}
			int count = present_info_list.Count;
			gameManagerComponent.add_present_info_present_uniq_id = new long[count];
			gameManagerComponent.add_present_info_asset_type = new int[count];
			gameManagerComponent.add_present_info_asset_id = new long[count];
			gameManagerComponent.add_present_info_level = new int[count];
			gameManagerComponent.add_present_info_asset_amount = new long[count];
			gameManagerComponent.add_present_info_message = new string[count];
			gameManagerComponent.add_present_info_sender_name = new string[count];
			gameManagerComponent.add_present_info_send_date = new string[count];
			gameManagerComponent.add_present_info_expire_date = new string[count];
			gameManagerComponent.add_present_info_expire_time = new long[count];
			for (int i = 0; i < count; i++)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)present_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.add_present_info_present_uniq_id[i] = getElement(dictionary, "present_uniq_id", 0L);
					gameManagerComponent.add_present_info_asset_type[i] = getElement(dictionary, "asset_type", 0);
					gameManagerComponent.add_present_info_asset_id[i] = getElement(dictionary, "asset_id", 0L);
					gameManagerComponent.add_present_info_level[i] = getElement(dictionary, "level", 0);
					gameManagerComponent.add_present_info_asset_amount[i] = getElement(dictionary, "amount", 0L);
					gameManagerComponent.add_present_info_message[i] = EncodeAes.DecryptURLString(getElement(dictionary, "message", (string)null));
					gameManagerComponent.add_present_info_sender_name[i] = EncodeAes.DecryptURLString(getElement(dictionary, "sender_name", (string)null));
					gameManagerComponent.add_present_info_send_date[i] = EncodeAes.DecryptURLString(getElement(dictionary, "send_date", (string)null));
					gameManagerComponent.add_present_info_expire_date[i] = EncodeAes.DecryptURLString(getElement(dictionary, "expire_date", (string)null));
					gameManagerComponent.add_present_info_expire_time[i] = getElement(dictionary, "expire_time", 0L);
				}
			}
		}
	}

	/// <summary>
	/// Fills the receive_present_info arrays with the same row layout as the other present setters.
	/// Unlike the add variant, it calls nothing before overwriting.
	/// </summary>
	private void setReceivePresentInfoList(IList present_info_list)
	{
		if (present_info_list != null)
		{
			int count = present_info_list.Count;
			gameManagerComponent.receive_present_info_present_uniq_id = new long[count];
			gameManagerComponent.receive_present_info_asset_type = new int[count];
			gameManagerComponent.receive_present_info_asset_id = new long[count];
			gameManagerComponent.receive_present_info_level = new int[count];
			gameManagerComponent.receive_present_info_asset_amount = new long[count];
			gameManagerComponent.receive_present_info_message = new string[count];
			gameManagerComponent.receive_present_info_sender_name = new string[count];
			gameManagerComponent.receive_present_info_send_date = new string[count];
			gameManagerComponent.receive_present_info_expire_date = new string[count];
			gameManagerComponent.receive_present_info_expire_time = new long[count];
			for (int i = 0; i < count; i++)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)present_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.receive_present_info_present_uniq_id[i] = getElement(dictionary, "present_uniq_id", 0L);
					gameManagerComponent.receive_present_info_asset_type[i] = getElement(dictionary, "asset_type", 0);
					gameManagerComponent.receive_present_info_asset_id[i] = getElement(dictionary, "asset_id", 0L);
					gameManagerComponent.receive_present_info_level[i] = getElement(dictionary, "level", 0);
					gameManagerComponent.receive_present_info_asset_amount[i] = getElement(dictionary, "amount", 0L);
					gameManagerComponent.receive_present_info_message[i] = EncodeAes.DecryptURLString(getElement(dictionary, "message", (string)null));
					gameManagerComponent.receive_present_info_sender_name[i] = EncodeAes.DecryptURLString(getElement(dictionary, "sender_name", (string)null));
					gameManagerComponent.receive_present_info_send_date[i] = EncodeAes.DecryptURLString(getElement(dictionary, "send_date", (string)null));
					gameManagerComponent.receive_present_info_expire_date[i] = EncodeAes.DecryptURLString(getElement(dictionary, "expire_date", (string)null));
					gameManagerComponent.receive_present_info_expire_time[i] = getElement(dictionary, "expire_time", 0L);
				}
			}
		}
	}

	/// <summary>
	/// Replaces remove_present_uniq_id_list with the ids from the response, in the order the server
	/// sent them.
	/// </summary>
	private void setRemovePresentUniqIdList(IList present_uniq_id_list)
	{
		if (present_uniq_id_list != null)
		{
			// A stored removal list from an earlier response is handed to UpdatePresentInfo before
			// it is overwritten.
			if (gameManagerComponent.remove_present_uniq_id_list != null)
			{
				gameManagerComponent.UpdatePresentInfo();
			}
			gameManagerComponent.remove_present_uniq_id_list = new long[present_uniq_id_list.Count];
			for (int i = 0; i < present_uniq_id_list.Count; i++)
			{
				// Each id must be a boxed long, or the unboxing throws InvalidCastException. A
				// null element throws NullReferenceException.
				gameManagerComponent.remove_present_uniq_id_list[i] = (long)present_uniq_id_list[i];
			}
		}
	}

	/// <summary>
	/// Replaces the player_skill_info arrays. parameters is a jagged array with one inner int array
	/// per skill row.
	/// </summary>
	private void setPlayerSkillInfoList(IList player_skill_info_list)
	{
		if (player_skill_info_list != null)
		{
			int count = player_skill_info_list.Count;
			gameManagerComponent.player_skill_info_player_skill_uniq_id = new long[count];
			gameManagerComponent.player_skill_info_player_skill_id = new int[count];
			gameManagerComponent.player_skill_info_level = new int[count];
			gameManagerComponent.player_skill_info_parameters = new int[count][];
			gameManagerComponent.player_skill_info_evaluation = new int[count];
			gameManagerComponent.player_skill_info_is_new = new int[count];
			for (int i = 0; i < count; i++)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)player_skill_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.player_skill_info_player_skill_uniq_id[i] = getElement(dictionary, "player_skill_uniq_id", 0L);
					gameManagerComponent.player_skill_info_player_skill_id[i] = getElement(dictionary, "player_skill_id", 0);
					gameManagerComponent.player_skill_info_level[i] = getElement(dictionary, "level", 0);
					// The indexer throws if "parameters" is absent. A present but null value
					// leaves player_skill_info_parameters[i] null, so readers must check each row.
					IList iList = (IList)dictionary["parameters"];
					if (iList != null)
					{
						gameManagerComponent.player_skill_info_parameters[i] = new int[iList.Count];
						for (int j = 0; j < iList.Count; j++)
						{
							// Each value is unboxed as long and then narrowed to int. In the
							// default unchecked context, 5L becomes 5, and a value above
							// int.MaxValue keeps only its low 32 bits.
							gameManagerComponent.player_skill_info_parameters[i][j] = (int)(long)iList[j];
						}
					}
					gameManagerComponent.player_skill_info_evaluation[i] = getElement(dictionary, "evaluation", 0);
					gameManagerComponent.player_skill_info_is_new[i] = getElement(dictionary, "is_new", 0);
				}
			}
		}
	}

	/// <summary>
	/// Unpacks three levels of nesting into jagged arrays indexed [bonus i][reward j][asset k]. For
	/// example, one bonus with 2 reward days of 3 assets each gives day[0] of length 2 and
	/// asset_info_asset_type[0][1] of length 3.
	/// </summary>
	private void setLoginBonusInfoList(IList login_bonus_info_list)
	{
		if (login_bonus_info_list != null)
		{
			int count = login_bonus_info_list.Count;
			gameManagerComponent.login_bonus_info_login_bonus_id = new int[count];
			gameManagerComponent.login_bonus_info_count_days = new int[count];
			// Only the outer dimension is allocated here. The inner rows are created per bonus
			// below, and they stay null when a bonus has a null reward list.
			gameManagerComponent.login_bonus_info_login_bonus_reward_info_day = new int[count][];
			gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_id = new int[count][];
			gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type = new int[count][][];
			gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id = new int[count][][];
			gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_level = new int[count][][];
			gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_amount = new long[count][][];
			for (int i = 0; i < count; i++)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)login_bonus_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.login_bonus_info_login_bonus_id[i] = getElement(dictionary, "login_bonus_id", 0);
					gameManagerComponent.login_bonus_info_count_days[i] = getElement(dictionary, "count_days", 0);
					// Missing keys throw at this level and at the asset level. Null values leave
					// the matching inner arrays null.
					IList rewardInfoList = (IList)dictionary["login_bonus_reward_info_list"];
					if (rewardInfoList != null)
					{
						gameManagerComponent.login_bonus_info_login_bonus_reward_info_day[i] = new int[rewardInfoList.Count];
						gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_id[i] = new int[rewardInfoList.Count];
						gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[i] = new int[rewardInfoList.Count][];
						gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[i] = new int[rewardInfoList.Count][];
						gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_level[i] = new int[rewardInfoList.Count][];
						gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_amount[i] = new long[rewardInfoList.Count][];
						for (int j = 0; j < rewardInfoList.Count; j++)
						{
							Dictionary<string, object> rewardInfo = (Dictionary<string, object>)rewardInfoList[j];
							if (rewardInfo != null)
							{
								gameManagerComponent.login_bonus_info_login_bonus_reward_info_day[i][j] = getElement(rewardInfo, "day", 0);
								// The key read is "asset_set_id", and it is stored in the
								// reward_info_asset_id array.
								gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_id[i][j] = getElement(rewardInfo, "asset_set_id", 0);
								IList assetInfoList = (IList)rewardInfo["asset_info_list"];
								if (assetInfoList != null)
								{
									gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[i][j] = new int[assetInfoList.Count];
									gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[i][j] = new int[assetInfoList.Count];
									gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_level[i][j] = new int[assetInfoList.Count];
									gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_amount[i][j] = new long[assetInfoList.Count];
									for (int k = 0; k < assetInfoList.Count; k++)
									{
										Dictionary<string, object> assetInfo = (Dictionary<string, object>)assetInfoList[k];
										if (assetInfo != null)
										{
											// asset_type, asset_id and level are read as int.
											// amount is read as long, matching the long[][][]
											// amount array.
											gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[i][j][k] = getElement(assetInfo, "asset_type", 0);
											gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[i][j][k] = getElement(assetInfo, "asset_id", 0);
											gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_level[i][j][k] = getElement(assetInfo, "level", 0);
											gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_amount[i][j][k] = getElement(assetInfo, "amount", 0L);
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same parsing as setPlayerSkillInfoList, written to the add_player_skill_info arrays.
	/// </summary>
	private void setAddPlayerSkillInfoList(IList player_skill_info_list)
	{
		if (player_skill_info_list != null)
		{
			// UpdatePlayerSkillInfo is called while the previous add batch is still in place,
			// before the arrays below replace it.
			if (gameManagerComponent.add_player_skill_info_player_skill_uniq_id != null)
			{
				gameManagerComponent.UpdatePlayerSkillInfo();
			}
			int count = player_skill_info_list.Count;
			gameManagerComponent.add_player_skill_info_player_skill_uniq_id = new long[count];
			gameManagerComponent.add_player_skill_info_player_skill_id = new int[count];
			gameManagerComponent.add_player_skill_info_level = new int[count];
			gameManagerComponent.add_player_skill_info_parameters = new int[count][];
			gameManagerComponent.add_player_skill_info_evaluation = new int[count];
			gameManagerComponent.add_player_skill_info_is_new = new int[count];
			for (int i = 0; i < count; i++)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)player_skill_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.add_player_skill_info_player_skill_uniq_id[i] = getElement(dictionary, "player_skill_uniq_id", 0L);
					gameManagerComponent.add_player_skill_info_player_skill_id[i] = getElement(dictionary, "player_skill_id", 0);
					gameManagerComponent.add_player_skill_info_level[i] = getElement(dictionary, "level", 0);
					IList iList = (IList)dictionary["parameters"];
					if (iList != null)
					{
						gameManagerComponent.add_player_skill_info_parameters[i] = new int[iList.Count];
						for (int j = 0; j < iList.Count; j++)
						{
							// As in the non-add setter, each value is unboxed as long and narrowed
							// to int without overflow checking.
							gameManagerComponent.add_player_skill_info_parameters[i][j] = (int)(long)iList[j];
						}
					}
					gameManagerComponent.add_player_skill_info_evaluation[i] = getElement(dictionary, "evaluation", 0);
					gameManagerComponent.add_player_skill_info_is_new[i] = getElement(dictionary, "is_new", 0);
				}
			}
		}
	}

	/// <summary>
	/// Replaces the two gacha_point_info arrays with ids as int and points as long.
	/// </summary>
	private void setGachaPointInfoList(IList gacha_point_info_list)
	{
		if (gacha_point_info_list != null)
		{
			int count = gacha_point_info_list.Count;
			gameManagerComponent.gacha_point_info_gacha_point_id = new int[count];
			gameManagerComponent.gacha_point_info_point = new long[count];
			for (int i = 0; i < count; i++)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)gacha_point_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.gacha_point_info_gacha_point_id[i] = getElement(dictionary, "gacha_point_id", 0);
					gameManagerComponent.gacha_point_info_point[i] = getElement(dictionary, "point", 0L);
				}
			}
		}
	}

	/// <summary>
	/// Fills the add_gacha_point_info arrays. Unlike setUpdateGachaPointInfoList, it makes no
	/// Update call, so a previous add batch is simply overwritten.
	/// </summary>
	private void setAddGachaPointInfoList(IList gacha_point_info_list)
	{
		if (gacha_point_info_list != null)
		{
			int count = gacha_point_info_list.Count;
			gameManagerComponent.add_gacha_point_info_gacha_point_id = new int[count];
			gameManagerComponent.add_gacha_point_info_point = new long[count];
			for (int i = 0; i < count; i++)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)gacha_point_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.add_gacha_point_info_gacha_point_id[i] = getElement(dictionary, "gacha_point_id", 0);
					gameManagerComponent.add_gacha_point_info_point[i] = getElement(dictionary, "point", 0L);
				}
			}
		}
	}

	private void setUpdateGachaPointInfoList(IList gacha_point_info_list)
	{
		if (gacha_point_info_list != null)
		{
			// UpdateGachaPoint runs while the previous update batch is still stored, and only then
			// is the batch replaced.
			if (gameManagerComponent.update_gacha_point_info_gacha_point_id != null)
			{
				gameManagerComponent.UpdateGachaPoint();
			}
			int count = gacha_point_info_list.Count;
			gameManagerComponent.update_gacha_point_info_gacha_point_id = new int[count];
			gameManagerComponent.update_gacha_point_info_point = new long[count];
			for (int i = 0; i < count; i++)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)gacha_point_info_list[i];
				if (dictionary != null)
				{
					gameManagerComponent.update_gacha_point_info_gacha_point_id[i] = getElement(dictionary, "gacha_point_id", 0);
					gameManagerComponent.update_gacha_point_info_point[i] = getElement(dictionary, "point", 0L);
				}
			}
		}
	}

	/// <summary>
	/// Replaces the parallel flag_key and flag arrays. A null row leaves a null key and a 0 flag at
	/// its index.
	/// </summary>
	private void setPlayerFlagList(IList player_flag_list)
	{
		if (player_flag_list != null)
		{
			int count = player_flag_list.Count;
			gameManagerComponent.player_flag_flag_key = new string[count];
			gameManagerComponent.player_flag_flag = new int[count];
			for (int i = 0; i < count; i++)
			{
				Dictionary<string, object> dictionary = (Dictionary<string, object>)player_flag_list[i];
				if (dictionary != null)
				{
					// flag_key is stored as read, without the EncodeAes.DecryptURLString step
					// applied to present and deck strings.
					gameManagerComponent.player_flag_flag_key[i] = getElement(dictionary, "flag_key", (string)null);
					gameManagerComponent.player_flag_flag[i] = getElement(dictionary, "flag", 0);
				}
			}
		}
	}

	/// <summary>
	/// Replaces duplicate_unit_id_list with the list's values, in order. A null list keeps the
	/// previous array.
	/// </summary>
	private void setDuplicateUnitIdList(IList duplicate_unit_id_list)
	{
		if (duplicate_unit_id_list != null)
		{
			gameManagerComponent.duplicate_unit_id_list = new int[duplicate_unit_id_list.Count];
			for (int i = 0; i < duplicate_unit_id_list.Count; i++)
			{
				// Each element must be a boxed long. It is unboxed and then narrowed to int
				// without overflow checking.
				gameManagerComponent.duplicate_unit_id_list[i] = (int)(long)duplicate_unit_id_list[i];
			}
		}
	}
}
