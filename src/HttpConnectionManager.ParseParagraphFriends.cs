/*
 * Copies server response data, already parsed into trees of IList and Dictionary<string,object>,
 * into parallel arrays on gameManagerComponent. Three methods handle story paragraph lists, each
 * writing its own array set (plain, add_ and update_ prefixed). Three handle friend lists, writing
 * the friend_, request_ and receive_ prefixed sets. Each call with a non-null list replaces its
 * whole array set, so index i in every array of a set describes the same list entry, and nested
 * lists inside an entry become jagged rows. The add_ and update_ variants first call
 * gameManagerComponent.UpdateParagraphInfo when an earlier batch of their arrays exists, and only
 * then overwrite it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class HttpConnectionManager : Singleton<HttpConnectionManager>
{
	/// <summary>
	/// Rebuilds the story_paragraph_info_* arrays from a list of paragraph dictionaries. A null
	/// list returns without touching any array, so earlier values stay in place. An empty list
	/// leaves every array with length 0.
	/// </summary>
	void setStoryParagraphInfoList(IList story_paragraph_info_list)
	{
		if(story_paragraph_info_list != null)
		{
			// All fourteen arrays below get this same length, so list entry i maps to index i in
			// each, and any one array's Length gives the entry count.
			int i_max = story_paragraph_info_list.Count;
			gameManagerComponent.story_paragraph_info_chapter_id = new int[i_max];
			gameManagerComponent.story_paragraph_info_section_id = new int[i_max];
			gameManagerComponent.story_paragraph_info_paragraph_id = new int[i_max];
			gameManagerComponent.story_paragraph_info_paragraph_type = new int[i_max];
			gameManagerComponent.story_paragraph_info_paragraph_status = new int[i_max];
			gameManagerComponent.story_paragraph_info_number_of_clear = new int[i_max];
			gameManagerComponent.story_paragraph_info_npc_id = new int[i_max];
			gameManagerComponent.story_paragraph_info_npc_level = new int[i_max];
			// The four asset arrays are jagged, and only their outer level is allocated here. A
			// row stays null until its entry carries a non-null asset_info_list, so readers must
			// null-check [i] before indexing [i][j].
			gameManagerComponent.story_paragraph_info_asset_info_asset_type = new int[i_max][];
			gameManagerComponent.story_paragraph_info_asset_info_asset_id = new int[i_max][];
			gameManagerComponent.story_paragraph_info_asset_info_level = new int[i_max][];
			gameManagerComponent.story_paragraph_info_asset_info_amount = new long[i_max][];
			gameManagerComponent.story_paragraph_info_lineup_url = new string[i_max];
			gameManagerComponent.story_paragraph_info_score_rank = new int[i_max];
			// The loop never skips an index. A null entry leaves its slot at the array defaults: 0
			// for numbers, null for strings and rows.
			for(int i = 0; i < i_max; i++)
			{
				// The explicit cast throws InvalidCastException if an entry is some other object
				// type. A null entry casts to null and is handled by the check below.
				Dictionary<string,object>st_story_paragraph_info = ( Dictionary<string,object> )story_paragraph_info_list[i];
				if( st_story_paragraph_info != null )
				{
					// Scalar fields are read through getElement. The type of its last argument (0,
					// 0L or a string) matches the element type of the array being filled.
					gameManagerComponent.story_paragraph_info_chapter_id[i] = getElement(st_story_paragraph_info, "chapter_id", 0);
					gameManagerComponent.story_paragraph_info_section_id[i] = getElement(st_story_paragraph_info, "section_id", 0);
					gameManagerComponent.story_paragraph_info_paragraph_id[i] = getElement(st_story_paragraph_info, "paragraph_id", 0);
					gameManagerComponent.story_paragraph_info_paragraph_type[i] = getElement(st_story_paragraph_info, "paragraph_type", 0);
					gameManagerComponent.story_paragraph_info_paragraph_status[i] = getElement(st_story_paragraph_info, "paragraph_status", 0);
					gameManagerComponent.story_paragraph_info_number_of_clear[i] = getElement(st_story_paragraph_info, "number_of_clear", 0);
					gameManagerComponent.story_paragraph_info_npc_id[i] = getElement(st_story_paragraph_info, "npc_id", 0);
					gameManagerComponent.story_paragraph_info_npc_level[i] = getElement(st_story_paragraph_info, "npc_level", 0);
					// asset_info_list is optional. Without the key, or with a null value under it,
					// the four asset rows for this index remain null rather than empty arrays.
					if( st_story_paragraph_info.ContainsKey( "asset_info_list" ) ) {
						// This value comes from the Dictionary indexer and a direct cast rather
						// than getElement, so a present key holding anything other than an IList
						// throws InvalidCastException.
						IList asset_info_list = ( IList )st_story_paragraph_info[ "asset_info_list" ];
						if( asset_info_list != null )
						{
							// Each row is sized to this entry's asset count, so row lengths differ
							// between paragraphs. For example, two assets here give four rows of
							// length 2 at index i.
							gameManagerComponent.story_paragraph_info_asset_info_asset_type[i] = new int[asset_info_list.Count];
							gameManagerComponent.story_paragraph_info_asset_info_asset_id[i] = new int[asset_info_list.Count];
							gameManagerComponent.story_paragraph_info_asset_info_level[i] = new int[asset_info_list.Count];
							gameManagerComponent.story_paragraph_info_asset_info_amount[i] = new long[asset_info_list.Count];
							for(int j = 0; j < asset_info_list.Count; j++)
							{
								// A null asset entry leaves position j at 0 in all four rows,
								// which a reader cannot tell apart from an asset whose fields
								// really are 0.
								Dictionary<string,object> st_asset_info = ( Dictionary<string,object> )asset_info_list[j];
								if( st_asset_info != null )
								{
									gameManagerComponent.story_paragraph_info_asset_info_asset_type[i][j] = getElement(st_asset_info, "asset_type", 0);
									gameManagerComponent.story_paragraph_info_asset_info_asset_id[i][j] = getElement(st_asset_info, "asset_id", 0);
									gameManagerComponent.story_paragraph_info_asset_info_level[i][j] = getElement(st_asset_info, "level", 0);
									// amount is the only long-valued asset field, so it is read
									// with 0L to fill the long[] row.
									gameManagerComponent.story_paragraph_info_asset_info_amount[i][j] = getElement(st_asset_info, "amount", 0L);
								}
							}
						}
					}
					// These two fields are read after the asset block, so an exception raised
					// while parsing assets leaves them unset for this entry and for every later
					// one. The last argument is the four-character text "null", not a null
					// reference.
					gameManagerComponent.story_paragraph_info_lineup_url[i] = getElement(st_story_paragraph_info, "use_soul_card_lineup_url", "null");
					gameManagerComponent.story_paragraph_info_score_rank[i] = getElement(st_story_paragraph_info, "score_rank", 0);
				}
			}
		}
	}

	/// <summary>
	/// Parses exactly like setStoryParagraphInfoList but writes the add_story_paragraph_info_*
	/// arrays, with one extra step before they are replaced.
	/// </summary>
	void setAddStoryParagraphInfoList(IList story_paragraph_info_list)
	{
		if(story_paragraph_info_list != null)
		{
			// add_story_paragraph_info_chapter_id is the marker for the whole add_ set: once it is
			// non-null an earlier batch exists. UpdateParagraphInfo then runs while those old
			// arrays are still in place, because the allocations below discard them. On the first
			// call the marker is null and the step is skipped. A null list never reaches this
			// check.
			if(gameManagerComponent.add_story_paragraph_info_chapter_id != null)
			{
				gameManagerComponent.UpdateParagraphInfo();
			}

			// From here the body mirrors setStoryParagraphInfoList line for line, and only the
			// field prefix differs. A field added to one parser is absent from the other two
			// unless copied there.
			int i_max = story_paragraph_info_list.Count;
			gameManagerComponent.add_story_paragraph_info_chapter_id = new int[i_max];
			gameManagerComponent.add_story_paragraph_info_section_id = new int[i_max];
			gameManagerComponent.add_story_paragraph_info_paragraph_id = new int[i_max];
			gameManagerComponent.add_story_paragraph_info_paragraph_type = new int[i_max];
			gameManagerComponent.add_story_paragraph_info_paragraph_status = new int[i_max];
			gameManagerComponent.add_story_paragraph_info_number_of_clear = new int[i_max];
			gameManagerComponent.add_story_paragraph_info_npc_id = new int[i_max];
			gameManagerComponent.add_story_paragraph_info_npc_level = new int[i_max];
			// As in the plain set, these outer arrays start with null rows, and a row is filled
			// only for entries whose asset_info_list is present and non-null.
			gameManagerComponent.add_story_paragraph_info_asset_info_asset_type = new int[i_max][];
			gameManagerComponent.add_story_paragraph_info_asset_info_asset_id = new int[i_max][];
			gameManagerComponent.add_story_paragraph_info_asset_info_level = new int[i_max][];
			gameManagerComponent.add_story_paragraph_info_asset_info_amount = new long[i_max][];
			gameManagerComponent.add_story_paragraph_info_lineup_url = new string[i_max];
			gameManagerComponent.add_story_paragraph_info_score_rank = new int[i_max];
			for(int i = 0; i < i_max; i++)
			{
				Dictionary<string,object>st_story_paragraph_info = ( Dictionary<string,object> )story_paragraph_info_list[i];
				if( st_story_paragraph_info != null )
				{
					gameManagerComponent.add_story_paragraph_info_chapter_id[i] = getElement(st_story_paragraph_info, "chapter_id", 0);
					gameManagerComponent.add_story_paragraph_info_section_id[i] = getElement(st_story_paragraph_info, "section_id", 0);
					gameManagerComponent.add_story_paragraph_info_paragraph_id[i] = getElement(st_story_paragraph_info, "paragraph_id", 0);
					gameManagerComponent.add_story_paragraph_info_paragraph_type[i] = getElement(st_story_paragraph_info, "paragraph_type", 0);
					gameManagerComponent.add_story_paragraph_info_paragraph_status[i] = getElement(st_story_paragraph_info, "paragraph_status", 0);
					gameManagerComponent.add_story_paragraph_info_number_of_clear[i] = getElement(st_story_paragraph_info, "number_of_clear", 0);
					gameManagerComponent.add_story_paragraph_info_npc_id[i] = getElement(st_story_paragraph_info, "npc_id", 0);
					gameManagerComponent.add_story_paragraph_info_npc_level[i] = getElement(st_story_paragraph_info, "npc_level", 0);
					// Missing or null asset_info_list leaves this entry's four add_ asset rows
					// null.
					if( st_story_paragraph_info.ContainsKey( "asset_info_list" ) ) {
						IList asset_info_list = ( IList )st_story_paragraph_info[ "asset_info_list" ];
						if( asset_info_list != null )
						{
							gameManagerComponent.add_story_paragraph_info_asset_info_asset_type[i] = new int[asset_info_list.Count];
							gameManagerComponent.add_story_paragraph_info_asset_info_asset_id[i] = new int[asset_info_list.Count];
							gameManagerComponent.add_story_paragraph_info_asset_info_level[i] = new int[asset_info_list.Count];
							gameManagerComponent.add_story_paragraph_info_asset_info_amount[i] = new long[asset_info_list.Count];
							for(int j = 0; j < asset_info_list.Count; j++)
							{
								Dictionary<string,object> st_asset_info = ( Dictionary<string,object> )asset_info_list[j];
								if( st_asset_info != null )
								{
									gameManagerComponent.add_story_paragraph_info_asset_info_asset_type[i][j] = getElement(st_asset_info, "asset_type", 0);
									gameManagerComponent.add_story_paragraph_info_asset_info_asset_id[i][j] = getElement(st_asset_info, "asset_id", 0);
									gameManagerComponent.add_story_paragraph_info_asset_info_level[i][j] = getElement(st_asset_info, "level", 0);
									gameManagerComponent.add_story_paragraph_info_asset_info_amount[i][j] = getElement(st_asset_info, "amount", 0L);
								}
							}
						}
					}
					// The "null" here is text, matching the plain parser, so a stored value may be
					// that four-letter string rather than a null reference.
					gameManagerComponent.add_story_paragraph_info_lineup_url[i] = getElement(st_story_paragraph_info, "use_soul_card_lineup_url", "null");
					gameManagerComponent.add_story_paragraph_info_score_rank[i] = getElement(st_story_paragraph_info, "score_rank", 0);
				}
			}
		}
	}
	
	/// <summary>
	/// Update counterpart of setAddStoryParagraphInfoList. It fills the
	/// update_story_paragraph_info_* arrays and calls the same UpdateParagraphInfo, but keys that
	/// call on its own update_ marker array.
	/// </summary>
	void setUpdateStoryParagraphInfoList(IList story_paragraph_info_list)
	{
		if(story_paragraph_info_list != null)
		{
			// update_story_paragraph_info_chapter_id marks whether an earlier update_ batch
			// exists. It is checked independently of the add_ marker, so either parser can trigger
			// UpdateParagraphInfo on its own.
			if(gameManagerComponent.update_story_paragraph_info_chapter_id != null)
			{
				gameManagerComponent.UpdateParagraphInfo();
			}

			// All fourteen update_ arrays are reallocated to this length, dropping any earlier
			// batch once the call above has run.
			int i_max = story_paragraph_info_list.Count;
			gameManagerComponent.update_story_paragraph_info_chapter_id = new int[i_max];
			gameManagerComponent.update_story_paragraph_info_section_id = new int[i_max];
			gameManagerComponent.update_story_paragraph_info_paragraph_id = new int[i_max];
			gameManagerComponent.update_story_paragraph_info_paragraph_type = new int[i_max];
			gameManagerComponent.update_story_paragraph_info_paragraph_status = new int[i_max];
			gameManagerComponent.update_story_paragraph_info_number_of_clear = new int[i_max];
			gameManagerComponent.update_story_paragraph_info_npc_id = new int[i_max];
			gameManagerComponent.update_story_paragraph_info_npc_level = new int[i_max];
			// Jagged update_ asset rows start null here and are filled only below.
			gameManagerComponent.update_story_paragraph_info_asset_info_asset_type = new int[i_max][];
			gameManagerComponent.update_story_paragraph_info_asset_info_asset_id = new int[i_max][];
			gameManagerComponent.update_story_paragraph_info_asset_info_level = new int[i_max][];
			gameManagerComponent.update_story_paragraph_info_asset_info_amount = new long[i_max][];
			gameManagerComponent.update_story_paragraph_info_lineup_url = new string[i_max];
			gameManagerComponent.update_story_paragraph_info_score_rank = new int[i_max];
			for(int i = 0; i < i_max; i++)
			{
				Dictionary<string,object>st_story_paragraph_info = ( Dictionary<string,object> )story_paragraph_info_list[i];
				if( st_story_paragraph_info != null )
				{
					gameManagerComponent.update_story_paragraph_info_chapter_id[i] = getElement(st_story_paragraph_info, "chapter_id", 0);
					gameManagerComponent.update_story_paragraph_info_section_id[i] = getElement(st_story_paragraph_info, "section_id", 0);
					gameManagerComponent.update_story_paragraph_info_paragraph_id[i] = getElement(st_story_paragraph_info, "paragraph_id", 0);
					gameManagerComponent.update_story_paragraph_info_paragraph_type[i] = getElement(st_story_paragraph_info, "paragraph_type", 0);
					gameManagerComponent.update_story_paragraph_info_paragraph_status[i] = getElement(st_story_paragraph_info, "paragraph_status", 0);
					gameManagerComponent.update_story_paragraph_info_number_of_clear[i] = getElement(st_story_paragraph_info, "number_of_clear", 0);
					gameManagerComponent.update_story_paragraph_info_npc_id[i] = getElement(st_story_paragraph_info, "npc_id", 0);
					gameManagerComponent.update_story_paragraph_info_npc_level[i] = getElement(st_story_paragraph_info, "npc_level", 0);
					// Entries without asset_info_list keep null update_ asset rows.
					if( st_story_paragraph_info.ContainsKey( "asset_info_list" ) ) {
						IList asset_info_list = ( IList )st_story_paragraph_info[ "asset_info_list" ];
						if( asset_info_list != null )
						{
							gameManagerComponent.update_story_paragraph_info_asset_info_asset_type[i] = new int[asset_info_list.Count];
							gameManagerComponent.update_story_paragraph_info_asset_info_asset_id[i] = new int[asset_info_list.Count];
							gameManagerComponent.update_story_paragraph_info_asset_info_level[i] = new int[asset_info_list.Count];
							gameManagerComponent.update_story_paragraph_info_asset_info_amount[i] = new long[asset_info_list.Count];
							for(int j = 0; j < asset_info_list.Count; j++)
							{
								Dictionary<string,object> st_asset_info = ( Dictionary<string,object> )asset_info_list[j];
								if( st_asset_info != null )
								{
									gameManagerComponent.update_story_paragraph_info_asset_info_asset_type[i][j] = getElement(st_asset_info, "asset_type", 0);
									gameManagerComponent.update_story_paragraph_info_asset_info_asset_id[i][j] = getElement(st_asset_info, "asset_id", 0);
									gameManagerComponent.update_story_paragraph_info_asset_info_level[i][j] = getElement(st_asset_info, "level", 0);
									gameManagerComponent.update_story_paragraph_info_asset_info_amount[i][j] = getElement(st_asset_info, "amount", 0L);
								}
							}
						}
					}
					// Like the other two parsers, these run after asset parsing, and the lineup
					// value defaults to the text "null".
					gameManagerComponent.update_story_paragraph_info_lineup_url[i] = getElement(st_story_paragraph_info, "use_soul_card_lineup_url", "null");
					gameManagerComponent.update_story_paragraph_info_score_rank[i] = getElement(st_story_paragraph_info, "score_rank", 0);
				}
			}
		}

	}

	/// <summary>
	/// Rebuilds the friend_info_* arrays from a list of friend dictionaries. Each entry holds a
	/// nested player_summary_info dictionary, which itself nests avatar_image_path_info. A null
	/// list returns with the old arrays untouched.
	/// </summary>
	void setFriendInfoList(IList friend_info_list)
	{
		if(friend_info_list != null)
		{
			// All twenty arrays get this length, keeping index i aligned with friend entry i
			// across the set.
			int i_max = friend_info_list.Count;
			gameManagerComponent.friend_info_player_summary_info_native_user_id = new long[i_max];
			gameManagerComponent.friend_info_player_summary_info_player_id = new string[i_max];
			gameManagerComponent.friend_info_player_summary_info_name = new string[i_max];
			gameManagerComponent.friend_info_player_summary_info_level = new int[i_max];
			gameManagerComponent.friend_info_player_summary_info_is_level_plus = new int[i_max];
			gameManagerComponent.friend_info_player_summary_info_title_id = new int[i_max];
			// avatar_parts_id_list is the only jagged array in the set. An entry's row stays null
			// unless its summary has a non-null list.
			gameManagerComponent.friend_info_player_summary_info_avatar_parts_id_list = new int[i_max][];
			gameManagerComponent.friend_info_player_summary_info_is_npc = new int[i_max];
			gameManagerComponent.friend_info_player_summary_info_last_play_time = new string[i_max];
			gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_1 = new string[i_max];
			gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_2 = new string[i_max];
			gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_3 = new string[i_max];
			gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1 = new string[i_max];
			gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2 = new string[i_max];
			gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3 = new string[i_max];
			gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_1 = new string[i_max];
			gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_2 = new string[i_max];
			gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_3 = new string[i_max];
			gameManagerComponent.friend_info_friend_status = new int[i_max];
			gameManagerComponent.friend_info_create_date = new string[i_max];
			for(int i = 0; i < i_max; i++)
			{
				// A non-dictionary entry throws InvalidCastException here. A null entry leaves
				// index i at defaults in all twenty arrays.
				Dictionary<string,object>st_friend_info = ( Dictionary<string,object> )friend_info_list[i];
				if( st_friend_info != null )
				{
					// player_summary_info is read with the Dictionary indexer, so an entry lacking
					// the key throws KeyNotFoundException. A key holding null skips the whole
					// entry.
					Dictionary<string,object>st_player_summary_info = ( Dictionary<string,object> )st_friend_info["player_summary_info"];
					// status and create_date live on the outer friend dictionary but are read
					// inside this block. A null summary therefore leaves them at 0 and null, along
					// with every summary field.
					if( st_player_summary_info != null )
					{
						gameManagerComponent.friend_info_player_summary_info_native_user_id[i] = getElement(st_player_summary_info, "native_user_id", 0L);
						gameManagerComponent.friend_info_player_summary_info_player_id[i] = getElement(st_player_summary_info, "player_id", null);
						// name, last_play_time and create_date pass through
						// EncodeAes.DecryptURLString before storage. player_id and the image paths
						// are stored exactly as getElement returns them.
						gameManagerComponent.friend_info_player_summary_info_name[i] = EncodeAes.DecryptURLString(getElement(st_player_summary_info, "name", null));
						gameManagerComponent.friend_info_player_summary_info_level[i] = getElement(st_player_summary_info, "level", 0);
						gameManagerComponent.friend_info_player_summary_info_is_level_plus[i] = getElement(st_player_summary_info, "is_level_plus", 0);
						gameManagerComponent.friend_info_player_summary_info_title_id[i] = getElement(st_player_summary_info, "title_id", 0);
						// This is an indexer read too, so the summary must contain
						// avatar_parts_id_list, even if only as null, or KeyNotFoundException is
						// thrown.
						IList avatar_parts_id_list = ( IList )st_player_summary_info["avatar_parts_id_list"];
						if( avatar_parts_id_list != null )
						{
							gameManagerComponent.friend_info_player_summary_info_avatar_parts_id_list[i] = new int[avatar_parts_id_list.Count];
							for(int j = 0; j < avatar_parts_id_list.Count; j++)
							{
								// The double cast first unboxes the element as long, which throws
								// InvalidCastException if the parser boxed it as any other numeric
								// type, and then narrows it to int. Outside int range the high
								// bits are dropped unless overflow checking is enabled, so
								// 4294967301 becomes 5.
								gameManagerComponent.friend_info_player_summary_info_avatar_parts_id_list[i][j] = ( int )( long )avatar_parts_id_list[j];
							}
						}
						gameManagerComponent.friend_info_player_summary_info_is_npc[i] = getElement(st_player_summary_info, "is_npc", 0);
						gameManagerComponent.friend_info_player_summary_info_last_play_time[i] = EncodeAes.DecryptURLString(getElement(st_player_summary_info, "last_play_time", null));
						// Another indexer read, so the key must exist. A null value leaves all
						// nine image path slots for this index null.
						Dictionary<string,object>st_avatar_image_path_info = ( Dictionary<string,object> )st_player_summary_info["avatar_image_path_info"];
						if( st_avatar_image_path_info != null )
						{
							// The nine paths are kept in nine separate flat string arrays, each
							// indexed by friend entry, rather than in one nested structure.
							gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_1[i] = getElement(st_avatar_image_path_info, "avatar_image_path_full_1", null);
							gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_2[i] = getElement(st_avatar_image_path_info, "avatar_image_path_full_2", null);
							gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_3[i] = getElement(st_avatar_image_path_info, "avatar_image_path_full_3", null);
							gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1[i] = getElement(st_avatar_image_path_info, "avatar_image_path_duel_1", null);
							gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2[i] = getElement(st_avatar_image_path_info, "avatar_image_path_duel_2", null);
							gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3[i] = getElement(st_avatar_image_path_info, "avatar_image_path_duel_3", null);
							gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_1[i] = getElement(st_avatar_image_path_info, "avatar_image_path_list_1", null);
							gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_2[i] = getElement(st_avatar_image_path_info, "avatar_image_path_list_2", null);
							gameManagerComponent.friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_3[i] = getElement(st_avatar_image_path_info, "avatar_image_path_list_3", null);
						}
						// The source switches back to st_friend_info here, since status and
						// create_date belong to the friend record rather than the summary.
						gameManagerComponent.friend_info_friend_status[i] = getElement(st_friend_info, "status", 0);
						gameManagerComponent.friend_info_create_date[i] = EncodeAes.DecryptURLString(getElement(st_friend_info, "create_date", null));
					}
				}
			}
		}
	}

	/// <summary>
	/// Identical to setFriendInfoList except that it writes the request_friend_info_* arrays. Each
	/// set is assigned separately, so filling one leaves the others as they were.
	/// </summary>
	void setFriendInfoRequestList(IList friend_info_list)
	{
		if(friend_info_list != null)
		{
			// Twenty request_ arrays share this length, and a null list skips the reallocation
			// entirely.
			int i_max = friend_info_list.Count;
			gameManagerComponent.request_friend_info_player_summary_info_native_user_id = new long[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_player_id = new string[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_name = new string[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_level = new int[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_is_level_plus = new int[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_title_id = new int[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_avatar_parts_id_list = new int[i_max][];
			gameManagerComponent.request_friend_info_player_summary_info_is_npc = new int[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_last_play_time = new string[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_1 = new string[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_2 = new string[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_3 = new string[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1 = new string[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2 = new string[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3 = new string[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_1 = new string[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_2 = new string[i_max];
			gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_3 = new string[i_max];
			gameManagerComponent.request_friend_info_friend_status = new int[i_max];
			gameManagerComponent.request_friend_info_create_date = new string[i_max];
			for(int i = 0; i < i_max; i++)
			{
				Dictionary<string,object>st_friend_info = ( Dictionary<string,object> )friend_info_list[i];
				if( st_friend_info != null )
				{
					// Missing player_summary_info throws KeyNotFoundException. A null value leaves
					// this request entry, including status and create_date, at defaults.
					Dictionary<string,object>st_player_summary_info = ( Dictionary<string,object> )st_friend_info["player_summary_info"];
					if( st_player_summary_info != null )
					{
						gameManagerComponent.request_friend_info_player_summary_info_native_user_id[i] = getElement(st_player_summary_info, "native_user_id", 0L);
						gameManagerComponent.request_friend_info_player_summary_info_player_id[i] = getElement(st_player_summary_info, "player_id", null);
						gameManagerComponent.request_friend_info_player_summary_info_name[i] = EncodeAes.DecryptURLString(getElement(st_player_summary_info, "name", null));
						gameManagerComponent.request_friend_info_player_summary_info_level[i] = getElement(st_player_summary_info, "level", 0);
						gameManagerComponent.request_friend_info_player_summary_info_is_level_plus[i] = getElement(st_player_summary_info, "is_level_plus", 0);
						gameManagerComponent.request_friend_info_player_summary_info_title_id[i] = getElement(st_player_summary_info, "title_id", 0);
						IList avatar_parts_id_list = ( IList )st_player_summary_info["avatar_parts_id_list"];
						if( avatar_parts_id_list != null )
						{
							gameManagerComponent.request_friend_info_player_summary_info_avatar_parts_id_list[i] = new int[avatar_parts_id_list.Count];
							for(int j = 0; j < avatar_parts_id_list.Count; j++)
							{
								// Same unbox-then-narrow conversion as the friend list: elements
								// must be boxed longs, and values outside int range lose their
								// high bits.
								gameManagerComponent.request_friend_info_player_summary_info_avatar_parts_id_list[i][j] = ( int )( long )avatar_parts_id_list[j];
							}
						}
						gameManagerComponent.request_friend_info_player_summary_info_is_npc[i] = getElement(st_player_summary_info, "is_npc", 0);
						gameManagerComponent.request_friend_info_player_summary_info_last_play_time[i] = EncodeAes.DecryptURLString(getElement(st_player_summary_info, "last_play_time", null));
						// The key must exist here as well. Null skips the nine request_ image path
						// assignments.
						Dictionary<string,object>st_avatar_image_path_info = ( Dictionary<string,object> )st_player_summary_info["avatar_image_path_info"];
						if( st_avatar_image_path_info != null )
						{
							gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_1[i] = getElement(st_avatar_image_path_info, "avatar_image_path_full_1", null);
							gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_2[i] = getElement(st_avatar_image_path_info, "avatar_image_path_full_2", null);
							gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_3[i] = getElement(st_avatar_image_path_info, "avatar_image_path_full_3", null);
							gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1[i] = getElement(st_avatar_image_path_info, "avatar_image_path_duel_1", null);
							gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2[i] = getElement(st_avatar_image_path_info, "avatar_image_path_duel_2", null);
							gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3[i] = getElement(st_avatar_image_path_info, "avatar_image_path_duel_3", null);
							gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_1[i] = getElement(st_avatar_image_path_info, "avatar_image_path_list_1", null);
							gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_2[i] = getElement(st_avatar_image_path_info, "avatar_image_path_list_2", null);
							gameManagerComponent.request_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_3[i] = getElement(st_avatar_image_path_info, "avatar_image_path_list_3", null);
						}
						gameManagerComponent.request_friend_info_friend_status[i] = getElement(st_friend_info, "status", 0);
						// create_date is decrypted the same way as name and last_play_time, while
						// status is stored as read.
						gameManagerComponent.request_friend_info_create_date[i] = EncodeAes.DecryptURLString(getElement(st_friend_info, "create_date", null));
					}
				}
			}
		}
	}

	/// <summary>
	/// Third copy of the friend parser, writing the receive_friend_info_* arrays. A null list
	/// returns early and leaves the previous receive_ data in place.
	/// </summary>
	void setFriendInfoReceiveList(IList friend_info_list)
	{
		if(friend_info_list != null)
		{
			// Length shared by all twenty receive_ arrays. A list of 0 entries yields empty arrays
			// rather than null ones.
			int i_max = friend_info_list.Count;
			gameManagerComponent.receive_friend_info_player_summary_info_native_user_id = new long[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_player_id = new string[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_name = new string[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_level = new int[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_is_level_plus = new int[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_title_id = new int[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_avatar_parts_id_list = new int[i_max][];
			gameManagerComponent.receive_friend_info_player_summary_info_is_npc = new int[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_last_play_time = new string[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_1 = new string[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_2 = new string[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_3 = new string[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1 = new string[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2 = new string[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3 = new string[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_1 = new string[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_2 = new string[i_max];
			gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_3 = new string[i_max];
			gameManagerComponent.receive_friend_info_friend_status = new int[i_max];
			gameManagerComponent.receive_friend_info_create_date = new string[i_max];
			for(int i = 0; i < i_max; i++)
			{
				Dictionary<string,object>st_friend_info = ( Dictionary<string,object> )friend_info_list[i];
				if( st_friend_info != null )
				{
					// An indexer read: a missing key throws, and a null value leaves every
					// receive_ field for this index at its default.
					Dictionary<string,object>st_player_summary_info = ( Dictionary<string,object> )st_friend_info["player_summary_info"];
					if( st_player_summary_info != null )
					{
						gameManagerComponent.receive_friend_info_player_summary_info_native_user_id[i] = getElement(st_player_summary_info, "native_user_id", 0L);
						gameManagerComponent.receive_friend_info_player_summary_info_player_id[i] = getElement(st_player_summary_info, "player_id", null);
						gameManagerComponent.receive_friend_info_player_summary_info_name[i] = EncodeAes.DecryptURLString(getElement(st_player_summary_info, "name", null));
						gameManagerComponent.receive_friend_info_player_summary_info_level[i] = getElement(st_player_summary_info, "level", 0);
						gameManagerComponent.receive_friend_info_player_summary_info_is_level_plus[i] = getElement(st_player_summary_info, "is_level_plus", 0);
						gameManagerComponent.receive_friend_info_player_summary_info_title_id[i] = getElement(st_player_summary_info, "title_id", 0);
						IList avatar_parts_id_list = ( IList )st_player_summary_info["avatar_parts_id_list"];
						if( avatar_parts_id_list != null )
						{
							gameManagerComponent.receive_friend_info_player_summary_info_avatar_parts_id_list[i] = new int[avatar_parts_id_list.Count];
							for(int j = 0; j < avatar_parts_id_list.Count; j++)
							{
								// Unboxes as long, then narrows to int, with the same type
								// requirement and truncation as the other two friend parsers.
								gameManagerComponent.receive_friend_info_player_summary_info_avatar_parts_id_list[i][j] = ( int )( long )avatar_parts_id_list[j];
							}
						}
						gameManagerComponent.receive_friend_info_player_summary_info_is_npc[i] = getElement(st_player_summary_info, "is_npc", 0);
						gameManagerComponent.receive_friend_info_player_summary_info_last_play_time[i] = EncodeAes.DecryptURLString(getElement(st_player_summary_info, "last_play_time", null));
						// A null avatar_image_path_info leaves the nine receive_ path slots null,
						// but the key itself must be present.
						Dictionary<string,object>st_avatar_image_path_info = ( Dictionary<string,object> )st_player_summary_info["avatar_image_path_info"];
						if( st_avatar_image_path_info != null )
						{
							gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_1[i] = getElement(st_avatar_image_path_info, "avatar_image_path_full_1", null);
							gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_2[i] = getElement(st_avatar_image_path_info, "avatar_image_path_full_2", null);
							gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_3[i] = getElement(st_avatar_image_path_info, "avatar_image_path_full_3", null);
							gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1[i] = getElement(st_avatar_image_path_info, "avatar_image_path_duel_1", null);
							gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2[i] = getElement(st_avatar_image_path_info, "avatar_image_path_duel_2", null);
							gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3[i] = getElement(st_avatar_image_path_info, "avatar_image_path_duel_3", null);
							gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_1[i] = getElement(st_avatar_image_path_info, "avatar_image_path_list_1", null);
							gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_2[i] = getElement(st_avatar_image_path_info, "avatar_image_path_list_2", null);
							gameManagerComponent.receive_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_3[i] = getElement(st_avatar_image_path_info, "avatar_image_path_list_3", null);
						}
						gameManagerComponent.receive_friend_info_friend_status[i] = getElement(st_friend_info, "status", 0);
						// Read from the outer friend dictionary and decrypted, as in the other two
						// friend parsers.
						gameManagerComponent.receive_friend_info_create_date[i] = EncodeAes.DecryptURLString(getElement(st_friend_info, "create_date", null));
					}
				}
			}
		}
	}
}
