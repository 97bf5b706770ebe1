/*
 * Registers CRI cue sheets under a category of BGM, SE or voice, and maps each cue name to the
 * index of its sheet in that category's list. BGM and voice each have one CriAtomSource, whose
 * cueSheet is switched on every play. SE has one source per sheet. Start registers the built-in
 * sheets, and AddDownloadCueSheet adds sheets listed in a downloaded resource list. A category's
 * dictionary and source exist only after a sheet of that category has been added, so the play and
 * stop calls for that category depend on it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CRIManager : MonoBehaviour {
	/// <summary>
	/// Holds the names of the cue sheets registered in any category. AddCueSheet skips a name
	/// already here, so each sheet is loaded once, even if it is offered again under another
	/// category.
	/// </summary>
	private List<string> cueSheetNameList = new List<string> ();

	//BGM用
	public float BGMVolume = 1.0f;
	/// <summary>
	/// Maps a cue name to an index into bgmCueSheetList. The first sheet that registers a cue name
	/// keeps it.
	/// </summary>
	private Dictionary<string, int> bgmCueSheetDictionary;
	private CriAtomSource bgmCriAtomSource;
	private List<string> bgmCueSheetList;
	/// <summary>
	/// Holds the cue that was on the BGM source when PlayBGM last switched tracks. StopBGM clears
	/// it.
	/// </summary>
	private string oldBGMName;

	//ｓｅ用
	public float SEVolume = 1.0f;
	private Dictionary<string, int> seCueSheetDictionary;
	/// <summary>
	/// Holds one source per SE sheet, indexed by the values in seCueSheetDictionary, so effects
	/// from different sheets can sound at the same time.
	/// </summary>
	private List<CriAtomSource>	 seCriAtomSources;

	//Voice用
	public float VoiceVolume = 1.0f;
	private Dictionary<string, int> voiceCueSheetDictionary;
	private CriAtomSource voiceCriAtomSource;
	private List<string> voiceCueSheetList;

	// Use this for initialization
	public void Start ()
	{
		// Built-in sheets pass an empty path, so the files are named bare, as in bgm000.acb and
		// bgm000.awb.
		AddCueSheet (0, string.Empty, "bgm000", new string[] {
			"title",
		});
		AddCueSheet (1, string.Empty, "se000", new string[] {
			"dramevio_sig",
			"menu_kettei",
			"menu_kettei2",
			"menu_select",
		});
	}

	// ダウンロードしたCuesheetのAdd
	public void AddDownloadCueSheet()
	{
		// Each line is comma separated, with the file name first. Only .txt entries are treated as
		// cue lists, and the lines of that file become the cue names.
		string[] resourceLines = ResourceDownloadManager.ReadFileLines("SavedGameResourceList.txt");
		foreach (string eachLine in resourceLines) {
			string[] values = eachLine.Split (',');
			string fileName = values [0];
			if (fileName.EndsWith (".txt") == true) {
				// The text before the first dot is the sheet name. For example, se010.txt gives
				// se010, whose .acb and .awb files are loaded from the download path.
				string cueSheetName = fileName.Split('.')[0];
				// A name that matches no prefix falls back to 0, the BGM category.
				int category = 0;
				if (cueSheetName.StartsWith ("bgm")) {
					category = 0;
				} else if (cueSheetName.StartsWith ("se")) {
					category = 1;
				} else if (cueSheetName.StartsWith ("voice")) {
					category = 2;
				}
				this.AddCueSheet (category, ResourceDownloadManager.GetFilePath (), cueSheetName, ResourceDownloadManager.ReadFileLines (fileName));
			}
		}
	}

	//参照するキューシートリストにキューシートを追加(第一引数は0:BGM 1:SE 2:Voice)
	public void AddCueSheet (int category, string cueSheetPath, string cueSheetName, string[] cueNames)
	{		
		int	addIndex = -1;
		//まだ登録してなかったら
		if (this.cueSheetNameList.Contains (cueSheetName) == false) {
			this.cueSheetNameList.Add (cueSheetName);
			CriAtom.AddCueSheet (cueSheetName, cueSheetPath + cueSheetName + ".acb", cueSheetPath + cueSheetName + ".awb");
			//指定されたカテゴリから判別して各リストに登録（同時に辞書にもAdd）
			if (category == 0) {
				if (this.bgmCriAtomSource == null) {//BGM用のCriAtomをまだ生成していなかったら生成;
					this.bgmCriAtomSource = this.gameObject.AddComponent<CriAtomSource> ();
					this.bgmCriAtomSource.use3dPositioning = false;
				}
				if (this.bgmCueSheetList == null) {
					this.bgmCueSheetList = new List<string> ();
				}

				// Appending at Count leaves earlier entries in place, so the indexes already
				// stored in the dictionary stay valid.
				addIndex = bgmCueSheetList.Count;
				this.bgmCueSheetList.Insert (addIndex, cueSheetName);

				if (this.bgmCueSheetDictionary == null) {
					this.bgmCueSheetDictionary = new Dictionary<string, int>();
				}

				for (var i = 0; i < cueNames.Length; i++) {
					// A cue name that is already mapped keeps the sheet it was first registered
					// with.
					if (bgmCueSheetDictionary.ContainsKey(cueNames[i]) == false) {
						bgmCueSheetDictionary.Add (cueNames[i], addIndex);
					}
				}
			} else if (category == 1) {
				CriAtomSource se = this.gameObject.AddComponent<CriAtomSource> ();//SE用のCriAtomSourceはキューシートごとにリストで管理
				se.use3dPositioning = false;
				se.cueSheet = cueSheetName;
				if (this.seCriAtomSources == null) {
					this.seCriAtomSources = new List<CriAtomSource> ();
				}
				addIndex = this.seCriAtomSources.Count;
				this.seCriAtomSources.Insert (addIndex, se);

				if (this.seCueSheetDictionary == null) {
					this.seCueSheetDictionary = new Dictionary<string, int>();
				}

				for (var i = 0; i < cueNames.Length; i++) {
					if (seCueSheetDictionary.ContainsKey(cueNames[i]) == false) {
						seCueSheetDictionary.Add (cueNames[i], addIndex);
					}
				}
			} else if (category == 2) {
				if (this.voiceCriAtomSource == null) {//Voice用のCriAtomSourceをまだ生成していなかったら生成
					this.voiceCriAtomSource = this.gameObject.AddComponent<CriAtomSource> ();
					this.voiceCriAtomSource.use3dPositioning = false;
				}
				if (this.voiceCueSheetList == null) {
					this.voiceCueSheetList = new List<string> ();
				}
				addIndex = this.voiceCueSheetList.Count;
				this.voiceCueSheetList.Insert (addIndex, cueSheetName);

				if (this.voiceCueSheetDictionary == null) {
					this.voiceCueSheetDictionary = new Dictionary<string, int>();
				}
				for (var i = 0; i < cueNames.Length; i++) {
					if (voiceCueSheetDictionary.ContainsKey(cueNames[i]) == false) {
						voiceCueSheetDictionary.Add (cueNames[i], addIndex);
					}
				}
			}
		}
	}

	//BGM再生処理
	public void PlayBGM (string bgmName)
	{
		// A BGM sheet must be registered first, because the dictionary and the source are created
		// only by AddCueSheet.
		if (bgmName != null && bgmCueSheetDictionary.ContainsKey(bgmName)) {
			if (bgmCriAtomSource.cueName != bgmName || bgmCriAtomSource.status != CriAtomSource.Status.Playing) {//現在鳴っているのと同じ名前を指定された場合は再生し直さない
				// The old cue is saved before switching, so GetOldBGMName can return the previous
				// track.
				oldBGMName = bgmCriAtomSource.cueName;
				bgmCriAtomSource.Stop ();
				bgmCriAtomSource.cueSheet = bgmCueSheetList [bgmCueSheetDictionary [bgmName]];
				bgmCriAtomSource.cueName = bgmName;
				bgmCriAtomSource.volume = this.BGMVolume;
				bgmCriAtomSource.Play (bgmName);
			}
		}
	}

	//BGM常に再生（停止せずに再生）
	public void CrossPlayBGM (string bgmName)
	{
		// Unlike PlayBGM, this neither stops the source nor skips a cue that is already playing.
		if (bgmName != null && bgmCueSheetDictionary.ContainsKey(bgmName)) {
			bgmCriAtomSource.cueSheet = bgmCueSheetList [bgmCueSheetDictionary [bgmName]];
			bgmCriAtomSource.cueName = bgmName;
			bgmCriAtomSource.volume = this.BGMVolume;
			bgmCriAtomSource.Play (bgmName);
		}
	}

	//BGM停止処理
	public void StopBGM ()
	{
		oldBGMName = null;
		bgmCriAtomSource.Stop ();
	}

	//BGM名取得
	public string GetBGMName()
	{
		return bgmCriAtomSource.cueName;
	}

	//前回のBGM名取得
	public string GetOldBGMName()
	{
		return oldBGMName;
	}

	//SE再生処理
	public void PlaySE (string seName)
	{
		if (seCueSheetDictionary.ContainsKey (seName)) {
			int seIndex = seCueSheetDictionary [seName];
			CriAtomSource seAtom = seCriAtomSources [seIndex];
			seAtom.cueName = seName;
			seAtom.volume = this.SEVolume;
			// The cueSheet of this source was fixed when the sheet was registered, so only the cue
			// name changes per call.
			seAtom.Play (seName);
		}
	}

	/// <summary>
	/// SE停止処理個別で指定した場合
	/// </summary>
	/// <param name="seName"></param>
	public void StopSE (string seName)
	{
		if (seCueSheetDictionary.ContainsKey (seName)) {
			int seIndex = seCueSheetDictionary [seName];
			CriAtomSource seAtom = seCriAtomSources [seIndex];
			seAtom.Stop ();
		}
	}

	/// <summary>
	/// SE停止処理全てを停止した場合
	/// </summary>
	public void StopSE ()
	{
		if (seCriAtomSources != null) {
			for (int i = 0; i < seCriAtomSources.Count; i++) {
				CriAtomSource seAtom = seCriAtomSources [i];
				seAtom.Stop ();
			}
		}
	}

	//Voice再生処理
	public void PlayVOICE (string voiceName)
	{
		if (voiceCueSheetDictionary.ContainsKey (voiceName)) {
			// Stopping first means a new voice cuts off the current one.
			this.voiceCriAtomSource.Stop ();
			this.voiceCriAtomSource.cueSheet = voiceCueSheetList [voiceCueSheetDictionary [voiceName]];
			this.voiceCriAtomSource.cueName = voiceName;
			this.voiceCriAtomSource.volume = this.VoiceVolume;
			this.voiceCriAtomSource.Play (voiceName);
		}
	}

	//Voice停止処理
	public void StopVOICE()
	{
		this.voiceCriAtomSource.Stop ();
	}

	public void SetBGMVolume(float vol)
	{
		BGMVolume = vol;
		// The volume is stored for later plays even when no BGM source exists yet.
		if (bgmCriAtomSource != null) {
			bgmCriAtomSource.volume = vol;
		}
	}

	public void SetSEVolume(float vol)
	{
		SEVolume = vol;
		if (seCriAtomSources != null) {
			for (int i = 0; i < seCriAtomSources.Count; i++) {
				if (seCriAtomSources [i] != null) {
					seCriAtomSources [i].volume = vol;
				}
			}
		}
	}

	public void SetVoiceVolume(float vol)
	{
		VoiceVolume = vol;
		if (this.voiceCriAtomSource != null) {
			this.voiceCriAtomSource.volume = vol;
		}
	}


	/// <summary>
	/// キューシートのバージョンをチェックする
	/// </summary>
	/// <returns></returns>
	public bool CheckResourceVersion()
	{
		// Always returns false.
		bool result = false;

		return result;
	}
}
