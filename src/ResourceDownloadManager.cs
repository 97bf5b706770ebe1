/*
 * Keeps downloadable game resources in Application.persistentDataPath in step with a server
 * resource list, and loads sprites and text from the asset bundles stored there. CheckResourceList
 * compares the local version file, the saved list and the last downloaded list to build a download
 * cue and reports whether an update is needed. StartGameResourceUpdate then arms Update, which
 * runs one frame at a time: fetch the list if there is no cue, ask the player to confirm, and then
 * download, check and save one cued file per request. The coroutine downLoadFile reports each
 * request back through the shared flags isConnecting, isConnectResult and downLoadData. The static
 * helpers build every path by appending a name to the persistent data folder.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResourceDownloadManager : Singleton<ResourceDownloadManager>
{
	/// <summary>
	/// Window host used for the confirmation and error dialogs; Start looks it up by its scene
	/// path.
	/// </summary>
	private MainFrame mainFrameComponent = null;
	
	/// <summary>
	/// Base URL taken from HttpConnectionManager by StartGameResourceUpdate; list and file URLs are
	/// built on it.
	/// </summary>
	private string static_url = null;
	private string downLoadResourceVersion = null;
	/// <summary>
	/// Position in the cue of the file being fetched; -1 until StartGameResourceUpdate sets it to
	/// 0, and reaching downloadCueNum ends the update.
	/// </summary>
	private int downloadCueIndex = -1;
	private int downloadCueNum = 0;
	/// <summary>
	/// Cued entries, each a "name,crc,size" line ending in "\n"; null means the server list has not
	/// been processed yet, which Update treats as the list-fetch phase.
	/// </summary>
	private List<string> downloadCueGameResourceList = null;
	/// <summary>
	/// Body of the last finished request. Together with isConnectResult it tells Update whether the
	/// last request succeeded, failed, or succeeded and has already been used.
	/// </summary>
	private byte[] downLoadData = null;
	private WWW wwwComponent = null;
	/// <summary>
	/// True for the whole update session, from StartGameResourceUpdate until the version file is
	/// written; IsConnecting returns this flag and not the per-request one.
	/// </summary>
	private bool isConnectStart = false;
	/// <summary>
	/// True only while a single downLoadFile coroutine is running.
	/// </summary>
	private bool isConnecting = false;
	private bool isConnectResult = false;
	private List<string> savedGameResourceList = null;
	private List<string> downloadGameResourceList = null;
	/// <summary>
	/// Index of an error window that blocks Update until it closes; -1 when none is open.
	/// </summary>
	private int openWindowIndex = -1;
	
	/// <summary>
	/// Brings over files left in the temporary cache: first each resource named in the cached saved
	/// list, then the three list and version files. The saved list is read from the cache before
	/// that list itself is moved.
	/// </summary>
	public void Start()
	{
		mainFrameComponent = GameObject.Find("/MainFrame").GetComponent<MainFrame>();
		
		string filePath = null;
		
		// 移動するファイルがあれば先に移動
		filePath = Path.Combine(Application.temporaryCachePath, "SavedGameResourceList.txt");
		// Only the first comma field of each line is used, e.g. "a.bundle,1f2e3d,2048" gives
		// "a.bundle".
		if(File.Exists(filePath) == true){
			string[] savedGameResourceList = null;
			List<string> list = new List<string>();
			using(StreamReader sr = new StreamReader(filePath, Encoding.GetEncoding("utf-8"))){
				try{
					while(sr.EndOfStream == false){
						list.Add(sr.ReadLine());
					}
					savedGameResourceList = list.ToArray();
				}catch(IOException){
					savedGameResourceList = null;
				}
			}
			if(savedGameResourceList != null && 0 < savedGameResourceList.Length){
				for(int i=0; i < savedGameResourceList.Length; i++){
					savedGameResourceList[i] = savedGameResourceList[i].Trim().Split(',')[0];
					filePath = Path.Combine(Application.temporaryCachePath, savedGameResourceList[i]);
					string movePath = Path.Combine(Application.persistentDataPath, savedGameResourceList[i]);
					// Skips any name that would resolve outside either folder, such as one
					// containing "..".
					if(IsPathInsideFolder(Application.temporaryCachePath, filePath) == false || IsPathInsideFolder(Application.persistentDataPath, movePath) == false){
						continue;
					}
					if(File.Exists(filePath) == true){
						File.Move(filePath, movePath);
					}
				}
			}
		}
		
		// Moved last so a resource move cut short can rerun from the still-cached saved list on
		// the next start.
		string[] strs = new string[]{"DownloadGameResourceList.txt", "SavedGameResourceList.txt", "GameResourceVersion.txt"};
		for(int i=0; i < strs.Length; i++){
			filePath = Path.Combine(Application.temporaryCachePath, strs[i]);
			if(File.Exists(filePath) == true){
				File.Move(filePath, Path.Combine(Application.persistentDataPath, strs[i]));
			}
		}
	}
	
	/// <summary>
	/// Each frame while isConnectStart is set, this takes one step of a state machine. With no cue
	/// it fetches and processes the server list. With a cue it downloads and checks entries in
	/// order, then writes the version file and stops.
	/// </summary>
	public void Update()
	{
		// 更新ダウンロード開始
		if(isConnectStart == true){
			
			// While an error window opened for a bad checksum is showing, nothing proceeds; the
			// callback resets openWindowIndex.
			if(openWindowIndex != -1){
				if(mainFrameComponent.IsOpenGeneralPurposeWindow(openWindowIndex) == true){
					return;
				}
			}
			
			// List phase. A failed list request leaves isConnectResult false and downLoadData
			// null, so the else branch below requests it again once the coroutine's error window
			// has closed.
			if(downloadCueGameResourceList == null){
				// ダウンロード作業前に新たな更新リストがサーバー側にあるか確認
				
				// ダウンロード通信処理完了確認
				if(isConnecting == false){
					
					// リソースリストデータのダウンロードに成功した時
					if(isConnectResult == true && downLoadData != null){
						
						// リソースリストデータを記録
						WriteFile("DownloadGameResourceList.txt", downLoadData);
						// isConnectResult stays true here. In the cue phase that combination
						// matches neither branch, so downloads wait until the confirmation
						// window's callback clears the flag.
						downLoadData = null;
						
						// 保存済みリソースリストを取得してダウンロードキューを追加
						AddDownloadCue();
						
						// ダウンロード数の表示
						downloadCueNum = downloadCueGameResourceList == null ? 0 : downloadCueGameResourceList.Count;
						
						// リソースのダウンロードキューが無い場合
						if(downloadCueNum == 0){
							// バージョンファイルを記録
							WriteFile("GameResourceVersion.txt" ,downLoadResourceVersion);
							
							// 未通信に
							isConnectStart = false;
						}else{
							
							// ダウンロード量を計算
							long gameResourceSizeValue = 0;
							// The third field is a byte count. Example: 3,500,000 bytes gives 3417
							// KB and then 3 MB, so "3MB" is shown; 500 bytes gives 0 KB and
							// "500Byte".
							for(int i=0; i < downloadCueGameResourceList.Count; i++){
								gameResourceSizeValue += long.Parse(downloadCueGameResourceList[i].Split(',')[2]);
							}
							long downloadSizeKB = gameResourceSizeValue / 1024;
							long downloadSizeMB = downloadSizeKB / 1024;
							string downloadSizeString = null;
							if(0 < downloadSizeMB){
								downloadSizeString = downloadSizeMB + "MB";
							}else if(0 < downloadSizeKB){
								downloadSizeString = downloadSizeKB + "KB";
							}else{
								downloadSizeString = gameResourceSizeValue + "Byte";
							}
							
							// 汎用画面を開く
							mainFrameComponent.OpenGeneralPurposeWindow("確認",
								"ゲームに必要なファイルをダウンロードします。\n" +
								"ダウンロードするファイルは約" + downloadSizeString + "です。\n\n" +
								"Wi-Fi回線を使用してダウンロードする事をお勧めします。\n\n" +
								"ボタンを押すとダウンロードが開始されます。",
								false,
								true,
								false,
								false,
								new MainFrame.GeneralPurposeWindowCallBack(OpenGeneralPurposeWindowCallBack)
							);
						}
					
					// リソースリストダウンロードに失敗した時
					}else if(isConnectResult == false && downLoadData == null){
						// ダウンロード開始
						DownLoadFile(static_url + "/android/GameResourceList.txt?ver=" + downLoadResourceVersion);
					}
				}
			}else if(0 < downloadCueNum && 0 <= downloadCueIndex && downloadCueIndex < downloadCueNum){
				
				// 通信が終わっている時
				if(isConnecting == false){
					
					// ダウンロードに成功した時
					if(isConnectResult == true && downLoadData != null){
						
						// Cue phase. Success, failure and waiting are told apart by the same pair
						// of flags as in the list phase.
						string fileName = downloadCueGameResourceList[downloadCueIndex].Split(',')[0];
						
						// ダウンロードをチェック
						SlicingBy8 slicingBy8 = new SlicingBy8();
						uint crcValue = slicingBy8.CalcCRC32(downLoadData);
						// The CRC is formatted as lowercase hex without leading zeros (0x0a1b2c3d
						// gives "a1b2c3d") and must equal the second field exactly.
						if(crcValue.ToString("x") == downloadCueGameResourceList[downloadCueIndex].Split(',')[1]){
							// ダウンロードファイルを記録
							if(WriteFile(fileName, downLoadData)){
								// 保存済みリソースリストデータを記録
								if(savedGameResourceList == null || savedGameResourceList.Count == 0){
									// The saved list mirrors the entries written so far, so
									// CheckResourceList and AddDownloadCue can skip them next
									// time.
									savedGameResourceList = new List<string>();
									savedGameResourceList.Add(downloadCueGameResourceList[downloadCueIndex].Trim() + "\n");
								}else{
									// An entry with the same file name is removed and the new line
									// is appended at the end; if no name matches, the line is
									// appended once the last element has been checked.
									for(int i=0; i < savedGameResourceList.Count; i++){
										string[] strs = savedGameResourceList[i].Split(',');
										if(fileName == strs[0]){
											savedGameResourceList.RemoveAt(i);
											savedGameResourceList.Add(downloadCueGameResourceList[downloadCueIndex].Trim() + "\n");
											break;
										}else if(i == savedGameResourceList.Count - 1){
											savedGameResourceList.Add(downloadCueGameResourceList[downloadCueIndex].Trim() + "\n");
											break;
										}
									}
								}
								// The list is rewritten after every file, so an interrupted update
								// keeps what already finished.
								WriteFile("SavedGameResourceList.txt" , savedGameResourceList);
								
								// ダウンロード終了処理
								downloadCueIndex++;
							}
						}else{
							
							// ダウンロードし直す
							isConnectResult = false;
							// A checksum mismatch does not advance the index, so the same entry is
							// requested again once the window closes and its callback clears
							// isConnectResult.
							downLoadData = null;
							openWindowIndex = mainFrameComponent.OpenGeneralPurposeWindow("通信エラー",
								"通信エラーが発生しました。\n" +
								"電波状況の良いところでプレイしてください。" ,
								true,
								false,
								false,
								false,
								new MainFrame.GeneralPurposeWindowCallBack(OpenGeneralPurposeWindowCallBack)
							);
						}
						
						// Clearing data and result makes the next frame take the failure branch,
						// which requests the next entry, or the same one again if WriteFile
						// returned false.
						slicingBy8 = null;
						downLoadData = null;
						isConnectResult = false;
					
					// ダウンロードに失敗した時
					}else if(isConnectResult == false && downLoadData == null){
						
						// ダウンロードURL
						string fileName = downloadCueGameResourceList[downloadCueIndex].Split(',')[0];
						// The CRC goes into the query string, so each file version has its own
						// URL.
						string crc = downloadCueGameResourceList[downloadCueIndex].Split(',')[1];
						string downLoadURL = null;
						downLoadURL = static_url + "/android/" + fileName + "?crc=" + crc;
						
						// ダウンロード
						DownLoadFile(downLoadURL);
					}
				}
			}else{
				// バージョンファイルを記録
				WriteFile("GameResourceVersion.txt" ,downLoadResourceVersion);
				
				// 未通信に
				isConnectStart = false;
			}
		}
	}
	
	/// <summary>
	/// Resets all session state and rebuilds the saved and download lists from disk, then decides
	/// whether an update is needed. A missing or different version file returns true with no cue,
	/// which makes Update fetch the list. Otherwise the cue holds every download entry that has no
	/// identical saved line, and true is returned if there is any such entry.
	/// </summary>
	public bool CheckResourceList(string version)
	{
		bool isConnect = false;
		
		downLoadResourceVersion = version;
		
		downloadCueNum = 0;
		downloadCueIndex = -1;
		downloadCueGameResourceList = null;
		downLoadData = null;
		wwwComponent = null;
		isConnectStart = false;
		isConnecting = false;
		isConnectResult = false;
		savedGameResourceList = null;
		downloadGameResourceList = null;
		
		// ファイルパス
		
		string filePathBase = Application.persistentDataPath;
		// The later concatenation needs a trailing slash, e.g. ".../files" becomes
		// ".../files/GameResourceVersion.txt".
		if(filePathBase.EndsWith("/") == false){
			filePathBase += "/";
		}
		string filePath = null;
		string[] strs = null;
		
		// バージョンファイルを確認
		
		string gameResourceVersion = null;
		filePath = filePathBase + "GameResourceVersion.txt";
		if(File.Exists(filePath) == true){
			using(StreamReader sr = new StreamReader(filePath, Encoding.GetEncoding("utf-8"))){
				try{
					gameResourceVersion = sr.ReadLine();
				}catch(IOException){
					gameResourceVersion = null;
				}
			}
		}
		
		// 保存済みリソースリストを取得
		
		strs = ReadFileLines("SavedGameResourceList.txt");
		if(strs != null){
			savedGameResourceList = new List<string>();
			for(int i=0; i < strs.Length; i++){
				// CRLFを統一
				savedGameResourceList.Add(strs[i].Trim() + "\n");
			}
			strs = null;
		}
		
		// 保存済みリソースリストの存在確認
		if(savedGameResourceList != null){
			// Iterates backwards so RemoveAt does not shift entries not yet checked; saved entries
			// whose file is gone get downloaded again.
			for(int i=savedGameResourceList.Count - 1; 0 <= i; i--){
				if(IsFileExists(savedGameResourceList[i].Split(',')[0]) == false){
					savedGameResourceList.RemoveAt(i);
				}
			}
		}
		
		// ダウンロード用リソースリストを取得
		
		strs = ReadFileLine("DownloadGameResourceList.txt");
		if(strs != null){
			downloadGameResourceList = new List<string>();
			for(int i=0; i < strs.Length; i++){
				if(strs[i] != null){
					// CRLFを統一
					downloadGameResourceList.Add(strs[i].Trim() + "\n");
				}
			}
			strs = null;
		}
		
		// リソース更新チェック
		
		// バージョンファイルを確認
		if(gameResourceVersion == null || gameResourceVersion != version){
			// サーバー側のバージョンが違うのでダウンロードリストをチェック
			isConnect = true;
		// 保存済みリソースリストを確認
		}else if(savedGameResourceList == null || savedGameResourceList.Count == 0){
			// すべてダウンロード
			if(downloadGameResourceList != null){
				for(int i=0; i < downloadGameResourceList.Count; i++){
					if(downloadCueGameResourceList == null){
						downloadCueGameResourceList = new List<string>();
					}
					downloadCueGameResourceList.Add(downloadGameResourceList[i]);
				}
			}
			// If there is no local download list, the cue stays null and Update falls back to
			// fetching the list.
			isConnect = true;
		}else{
			// ダウンロードリストに保存済みリソースリストデータがあるか確認する
			for(int i=0; i < downloadGameResourceList.Count; i++){
				for(int j=0; j < savedGameResourceList.Count; j++){
					// Whole lines are compared, so a change in name, CRC or size puts an entry in
					// the cue.
					if(downloadGameResourceList[i].Trim() == savedGameResourceList[j].Trim()){
						break;
					}else if(j == savedGameResourceList.Count - 1){
						isConnect = true;
						if(downloadCueGameResourceList == null){
							downloadCueGameResourceList = new List<string>();
						}
						downloadCueGameResourceList.Add(downloadGameResourceList[i]);
					}
				}
			}
		}
		
		// Unused assets are unloaded and a collection is forced here and before each request,
		// freeing memory between large downloads.
		Resources.UnloadUnusedAssets();
		GC.Collect();
		
		return isConnect;
	}
	
	/// <summary>
	/// Rebuilds the saved and download lists from disk and appends to downloadCueGameResourceList
	/// every download entry with no identical saved line. In Update it runs only while the cue is
	/// null, so it starts a fresh list there.
	/// </summary>
	public void AddDownloadCue()
	{
		if(downloadGameResourceList != null){
			downloadGameResourceList.Clear();
			downloadGameResourceList = null;
		}
		
		// 保存済みリソースリストを取得
		string[] savedGameResourceListStrs = ReadFileLines("SavedGameResourceList.txt");
		// Unlike CheckResourceList, the saved list is never left null here, so an empty count
		// selects "download all".
		savedGameResourceList = new List<string>();
		if(savedGameResourceListStrs != null){
			for(int i=0; i < savedGameResourceListStrs.Length; i++){
				// CRLFを統一
				savedGameResourceList.Add(savedGameResourceListStrs[i].Trim() + "\n");
			}
			savedGameResourceListStrs = null;
		}
		
		// 保存済みリソースリストの存在確認
		if(savedGameResourceList != null){
			for(int i=savedGameResourceList.Count - 1; 0 <= i; i--){
				if(IsFileExists(savedGameResourceList[i].Split(',')[0]) == false){
					savedGameResourceList.RemoveAt(i);
				}
			}
		}
		
		// ダウンロードリストを取得
		savedGameResourceListStrs = ReadFileLine("DownloadGameResourceList.txt");
		downloadGameResourceList = new List<string>();
		if(savedGameResourceListStrs != null){
			for(int i=0; i < savedGameResourceListStrs.Length; i++){
				if(savedGameResourceListStrs[i] != null){
					// CRLFを統一
					downloadGameResourceList.Add(savedGameResourceListStrs[i].Trim() + "\n");
				}
			}
			savedGameResourceListStrs = null;
		}
		
		// ダウンロードキューを追加
		if(savedGameResourceList.Count == 0){
			// すべてダウンロード
			for(int i=0; i < downloadGameResourceList.Count; i++){
				if(downloadCueGameResourceList == null){
					downloadCueGameResourceList = new List<string>();
				}
				downloadCueGameResourceList.Add(downloadGameResourceList[i]);
			}
		}else{
			// ダウンロードリストに保存済みリソースリストデータがあるか確認する
			for(int i=0; i < downloadGameResourceList.Count; i++){
				for(int j=0; j < savedGameResourceList.Count; j++){
					if(downloadGameResourceList[i].Trim() == savedGameResourceList[j].Trim()){
						break;
					}else if(j == savedGameResourceList.Count - 1){
						if(downloadCueGameResourceList == null){
							downloadCueGameResourceList = new List<string>();
						}
						downloadCueGameResourceList.Add(downloadGameResourceList[i]);
					}
				}
			}
		}
		
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
	
	/// <summary>
	/// Arms Update. A cue already built by CheckResourceList is used directly; a null cue sends
	/// Update to the list phase first, where downloadCueNum is recalculated.
	/// </summary>
	public void StartGameResourceUpdate()
	{
		static_url = Singleton<HttpConnectionManager>.Instance.GetStaticUrl();
		
		Resources.UnloadUnusedAssets();
		GC.Collect();
		
		downloadCueNum = 0;
		downloadCueIndex = 0;
		if(downloadCueGameResourceList != null){
			downloadCueNum = downloadCueGameResourceList.Count;
		}
		isConnectStart = true;
	}
	
	/// <summary>
	/// Starts one request. The result flags are cleared first, so Update cannot act on an earlier
	/// result before the coroutine reports.
	/// </summary>
	public void DownLoadFile(string url)
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
		
		downLoadData = null;
		isConnecting = true;
		isConnectResult = false;
		// Kept in a field so GetNowProgress can report this request's progress.
		wwwComponent = new WWW(url);
		StartCoroutine(downLoadFile(wwwComponent));
	}
	
	/// <summary>
	/// Polls the request once per frame. On error it shows a retry window and keeps isConnecting
	/// true until the window closes, so Update does not retry while the window is open.
	/// </summary>
	IEnumerator downLoadFile(WWW www)
	{
		while(www.isDone == false){
			yield return null;
		}
		if(www.error == null){
			isConnectResult = true;
			downLoadData = www.bytes;
		}else{
			isConnectResult = false;
			downLoadData = null;
			int index = mainFrameComponent.OpenGeneralPurposeWindow(
				"通信エラー", 
				"通信エラーが発生しました。\n" +
				"電波状況の良いところでプレイしてください。\n" +
				"ボタンを押すと再通信します。",
				true,
				false,
				false,
				false,
				null
			);
			
			// The window is checked every 0.1 seconds; the window's callback is null here, so the
			// retry comes from Update's failure branch.
			do{
				yield return new WaitForSeconds(0.1f);
			}while(mainFrameComponent.IsOpenGeneralPurposeWindow(index) == true);
		}
		isConnecting = false;
		
		yield return null;
	}
	
	/// <summary>
	/// Writes into the persistent data folder. False means the name resolves outside that folder or
	/// an IOException occurred; FileMode.Create replaces an existing file.
	/// </summary>
	public static bool WriteFile(string fname, byte[] bytes)
	{
		bool result = false;
		
		string filePathBase = Application.persistentDataPath;
		if(filePathBase.EndsWith("/") == false){
			filePathBase += "/";
		}
		string filePath = filePathBase + fname;
		if(IsPathInsideFolder(filePathBase, filePath) == false){
			return false;
		}
		
		using(FileStream fs = new FileStream(filePath, FileMode.Create)){
			try{
				fs.Write(bytes, 0, bytes.Length);
				result = true;
			}catch(IOException){
				result = false;
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Writes one string with the same folder check as the byte overload.
	/// </summary>
	public static bool WriteFile(string fname, string data)
	{
		bool result = false;
		
		string filePathBase = Application.persistentDataPath;
		if(filePathBase.EndsWith("/") == false){
			filePathBase += "/";
		}
		string filePath = filePathBase + fname;
		if(IsPathInsideFolder(filePathBase, filePath) == false){
			return false;
		}
		
		using(StreamWriter sw = new StreamWriter(filePath)){
			try{
				sw.Write(data);
				result = true;
			}catch(IOException){
				result = false;
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Writes the list items back to back with no separator added; the resource lists already end
	/// each entry with "\n".
	/// </summary>
	public static bool WriteFile(string fname, List<string> data)
	{
		bool result = false;
		
		string filePathBase = Application.persistentDataPath;
		if(filePathBase.EndsWith("/") == false){
			filePathBase += "/";
		}
		string filePath = filePathBase + fname;
		if(IsPathInsideFolder(filePathBase, filePath) == false){
			return false;
		}
		
		using(StreamWriter sw = new StreamWriter(filePath)){
			try{
				for(int i=0; i<data.Count; i++){
					sw.Write(data[i]);
				}
				result = true;
			}catch(IOException){
				result = false;
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// No folder check is made here; the name is appended to the persistent data path as it is.
	/// </summary>
	public static bool IsFileExists(string fname)
	{
		string filePathBase = Application.persistentDataPath;
		if(filePathBase.EndsWith("/") == false){
			filePathBase += "/";
		}
		string filePath = filePathBase + fname;
		
		return File.Exists(filePath);
	}
	
	/// <summary>
	/// Reads the whole file into one buffer sized from the stream length; returns null if the file
	/// is missing or an IOException occurs.
	/// </summary>
	public static byte[] ReadFile(string fname)
	{
		byte[] byteData = null;
		
		string filePathBase = Application.persistentDataPath;
		if(filePathBase.EndsWith("/") == false){
			filePathBase += "/";
		}
		string filePath = filePathBase + fname;
		
		if(File.Exists(filePath) == true){
			using(FileStream fs = new FileStream(filePath, FileMode.Open)){
				try{
					byteData = new byte[fs.Length];
					fs.Read(byteData, 0, byteData.Length);
				}catch(IOException){
					byteData = null;
				}
			}
		}
		
		return byteData;
	}
	
	/// <summary>
	/// Reads a list whose first line may hold a line count. With a count, e.g. "3", exactly 3 slots
	/// are returned and slots past the end of the file stay null. If the first line is not a
	/// number, every remaining line is returned. The first line is consumed either way and never
	/// appears in the result.
	/// </summary>
	public static string[] ReadFileLine(string fname)
	{
		string[] lines = null;
		
		string filePathBase = Application.persistentDataPath;
		if(filePathBase.EndsWith("/") == false){
			filePathBase += "/";
		}
		string filePath = filePathBase + fname;
		
		if(File.Exists(filePath) == true){
			using(StreamReader sr = new StreamReader(filePath, Encoding.GetEncoding("utf-8"))){
				try{
					// 行数チェック
					int lineNum = 0;
					try{
						lineNum = int.Parse(sr.ReadLine());
					}catch(FormatException){
					}
					
					// 行数情報を持っていない時
					if(lineNum == 0){
						List<string> list = new List<string>();
						while(sr.EndOfStream == false){
							list.Add(sr.ReadLine());
						}
						lines = list.ToArray();
						
					// 行数情報を持っていた時
					}else{
						lines = new string[lineNum];
						for(int i=0; i < lineNum; i++){
							if(sr.EndOfStream == true){
								break;
							}
							lines[i] = sr.ReadLine();
						}
					}
				}catch(IOException){
					lines = null;
				}
			}
		}
		
		return lines;
	}
	
	/// <summary>
	/// Returns every line of the file, or null if it is missing or an IOException occurs.
	/// </summary>
	public static string[] ReadFileLines(string fname)
	{
		string[] lines = null;
		
		string filePathBase = Application.persistentDataPath;
		if(filePathBase.EndsWith("/") == false){
			filePathBase += "/";
		}
		string filePath = filePathBase + fname;
		
		if(File.Exists(filePath) == true){
			List<string> list = new List<string>();
			using(StreamReader sr = new StreamReader(filePath, Encoding.GetEncoding("utf-8"))){
				try{
					while(sr.EndOfStream == false){
						list.Add(sr.ReadLine());
					}
					lines = list.ToArray();
				}catch(IOException){
					lines = null;
				}
			}
		}
		
		return lines;
	}
	
	/// <summary>
	/// Joins all lines with their line breaks removed, e.g. "ab\ncd" becomes "abcd".
	/// </summary>
	public static string ReadFileString(string fname)
	{
		string str = null;
		
		string filePathBase = Application.persistentDataPath;
		if(filePathBase.EndsWith("/") == false){
			filePathBase += "/";
		}
		string filePath = filePathBase + fname;
		
		if(File.Exists(filePath) == true){
			List<string> list = new List<string>();
			using(StreamReader sr = new StreamReader(filePath, Encoding.GetEncoding("utf-8"))){
				try{
					while(sr.EndOfStream == false){
						if(str == null){
							str = sr.ReadLine();
						}else{
							str += sr.ReadLine();
						}
					}
				}catch(IOException){
					str = null;
				}
			}
		}
		
		return str;
	}
	
	public static string GetFilePath()
	{
		string filePathBase = Application.persistentDataPath;
		if(filePathBase.EndsWith("/") == false){
			filePathBase += "/";
		}
		return filePathBase;
	}
	
	/// <summary>
	/// Compares fully resolved paths, and the trailing separator keeps "/data/app2/x" from matching
	/// the base "/data/app". Example: base "/data/app" with "../x" resolves to "/data/x" and
	/// returns false.
	/// </summary>
	private static bool IsPathInsideFolder(string basePath, string filePath)
	{
		string fullBase = Path.GetFullPath(basePath);
		if(fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()) == false){
			fullBase += Path.DirectorySeparatorChar;
		}
		return Path.GetFullPath(filePath).StartsWith(fullBase, StringComparison.Ordinal);
	}
	
	public bool IsConnecting()
	{
		return isConnectStart;
	}
	
	public int GetDownloadCueNum()
	{
		return downloadCueNum;
	}
	
	/// <summary>
	/// Share of cued files completed, e.g. index 3 of 12 gives 0.25; 0 before the update starts or
	/// when the cue is empty.
	/// </summary>
	public float GetAllProgress()
	{
		if(downloadCueNum <= 0 || downloadCueIndex < 0){
			return 0.0f;
		}
		return (float)downloadCueIndex / (float)downloadCueNum;
	}
	
	/// <summary>
	/// Progress of the current request only, from 0 to 1.
	/// </summary>
	public float GetNowProgress()
	{
		if(wwwComponent == null){
			return 0.0f;
		}
		return wwwComponent.progress;
	}
	
	/// <summary>
	/// Loads the bundle and leaves it loaded; the caller is the one to unload it.
	/// </summary>
	public static AssetBundle GetAssetBundle(string assetBundleName)
	{
		string path_base = Application.persistentDataPath;
		
		if(File.Exists(Path.Combine(path_base, assetBundleName))){
			return AssetBundle.LoadFromFile(Path.Combine(path_base, assetBundleName));
		}
		
		return null;
	}
	
	/// <summary>
	/// Unload(false) releases the bundle but keeps the loaded sprite usable.
	/// </summary>
	public static Sprite GetSpriteFromAssetBundle(string assetBundleName, string spriteName)
	{
		Sprite retSprite = null;
		
		string path_base = Application.persistentDataPath;
		if(File.Exists(Path.Combine(path_base, assetBundleName))){
			AssetBundle subAssetBundle = AssetBundle.LoadFromFile(Path.Combine(path_base, assetBundleName));
			if(subAssetBundle != null){
				retSprite = subAssetBundle.LoadAsset<Sprite>(spriteName);
				subAssetBundle.Unload(false);
			}
		}
		
		return retSprite;
	}
	
	/// <summary>
	/// The bundle name is "npc" plus every underscore part except the last two, lowercased.
	/// Example: "Foo_Bar_01_02" gives "npc_foo_bar".
	/// </summary>
	public static Sprite GetNPCSpriteFromAssetBundle(string spriteName)
	{
		Sprite retSprite = null;
		string path_base = Application.persistentDataPath;
		
		if(spriteName != null){
			
			string assetBundleName = "npc";
			string[] strs = spriteName.ToLower().Split('_');
			for(int i=0; i < strs.Length - 2; i++){
				assetBundleName += "_" + strs[i];
			}
			
			if(File.Exists(Path.Combine(path_base, assetBundleName))){
				AssetBundle subAssetBundle = AssetBundle.LoadFromFile(Path.Combine(path_base, assetBundleName));
				if(subAssetBundle != null){
					retSprite = subAssetBundle.LoadAsset<Sprite>(spriteName);
					subAssetBundle.Unload(false);
				}
			}
		}
		
		return retSprite;
	}
	
	public static Sprite GetBGSpriteFromAssetBundle(string spriteName)
	{
		Sprite retSprite = null;
		string path_base = Application.persistentDataPath;
		
		if(spriteName != null){
			
			// The bundle is "bg" plus the second underscore part, e.g. "x_05_a" gives "bg05".
			string assetBundleName = "bg" + spriteName.Split('_')[1];
			
			if(File.Exists(Path.Combine(path_base, assetBundleName))){
				AssetBundle subAssetBundle = AssetBundle.LoadFromFile(Path.Combine(path_base, assetBundleName));
				if(subAssetBundle != null){
					retSprite = subAssetBundle.LoadAsset<Sprite>(spriteName);
					subAssetBundle.Unload(false);
				}
			}
		}
		
		return retSprite;
	}
	
	/// <summary>
	/// The bundle and the sprite share the name "map_m_", "map_c_" or "map_e_" plus the chapter id;
	/// any other chapter type returns null.
	/// </summary>
	public static Sprite GetMapSpriteFromAssetBundle(int chapterType, int chapterId)
	{
		Sprite retSprite = null;
		string path_base = Application.persistentDataPath;
		
		string assetBundleName = null;
		if(chapterType == (int)e_chapterType.nomal){
			assetBundleName = "map_m_" + chapterId;
		}else if(chapterType == (int)e_chapterType.union){
			assetBundleName = "map_c_" + chapterId;
		}else if(chapterType == (int)e_chapterType.extra){
			assetBundleName = "map_e_" + chapterId;
		}
		
		if(assetBundleName != null && File.Exists(Path.Combine(path_base, assetBundleName))){
			AssetBundle subAssetBundle = AssetBundle.LoadFromFile(Path.Combine(path_base, assetBundleName));
			if(subAssetBundle != null){
				retSprite = subAssetBundle.LoadAsset<Sprite>(assetBundleName);
				subAssetBundle.Unload(false);
			}
		}
		
		return retSprite;
	}
	
	public static string GetTextFromAssetBundle(string assetBundleName, string textName)
	{
		string text = null;
		
		string path_base = Application.persistentDataPath;
		if(File.Exists(Path.Combine(path_base, assetBundleName))){
			AssetBundle subAssetBundle = AssetBundle.LoadFromFile(Path.Combine(path_base, assetBundleName));
			if(subAssetBundle != null){
				text = subAssetBundle.LoadAsset<TextAsset>(textName).text;
				// Unload(true) also destroys the TextAsset, which is fine because its text has
				// already been copied into the string.
				subAssetBundle.Unload(true);
			}
		}
		
		return text;
	}
	
	public static Sprite LoadSpriteFromCacheOrDownload(string downloadURL, string fileName = null, bool isDownload = false)
	{
		Sprite retSprite = null;
		bool isLoaded = false;
		
		// テクスチャの取得
		
		if(isDownload == false){
			WWW wwwComponentSub = new WWW("file://" + GetFilePath() + fileName);
			while(wwwComponentSub.isDone == false){
				// NOP
			}
			if(wwwComponentSub.error == null){
				ResourceDownloadManager.WriteFile(fileName, wwwComponentSub.bytes);
				retSprite = Sprite.Create(wwwComponentSub.texture,
					new Rect(0.0f, 0.0f, (float)wwwComponentSub.texture.width, (float)wwwComponentSub.texture.height), 
					new Vector2(0.5f, 0.5f),
					1.0f
				);
				isLoaded = true;
			}
		}
		
		if(isLoaded == false){
			WWW wwwComponentSub = new WWW(downloadURL);
			while(wwwComponentSub.isDone == false){
				// NOP
			}
			// A successful download is cached under fileName, so later calls can load it locally.
			if(wwwComponentSub.error == null && wwwComponentSub.texture != null){
				if(fileName != null){
					ResourceDownloadManager.WriteFile(fileName, wwwComponentSub.bytes);
				}
				retSprite = Sprite.Create(wwwComponentSub.texture,
					new Rect(0.0f, 0.0f, (float)wwwComponentSub.texture.width, (float)wwwComponentSub.texture.height), 
					new Vector2(0.5f, 0.5f),
					1.0f
				);
			}
		}
		
		return retSprite;
	}
	
	/// <summary>
	/// Handles the confirmation and error windows. Retry or OK clears isConnectResult, which lets
	/// Update start or repeat a download; every button clears openWindowIndex so Update stops
	/// waiting.
	/// </summary>
	public void OpenGeneralPurposeWindowCallBack(string objectName)
	{
		if(objectName == "ButtonGeneralPurposeWindowRetry"){
			isConnectResult = false;
		}else if(objectName == "ButtonGeneralPurposeWindowOK"){
			isConnectResult = false;
		}
		
		openWindowIndex = -1;
	}
	
}
