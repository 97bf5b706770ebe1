/*
 * Turns numeric server and client result codes into display text, sorts those codes into two
 * complementary groups, and offers small accessors and Hashtable/Dictionary conversions.
 * setErrorText reads a key=value text resource on each call and looks up the code.
 * checkResultCodeIsReboot and checkResultCodeIsThrough split all codes so that each code is true
 * in exactly one of them. The remaining members return stored URLs and version strings, open the
 * store page, or reset to the title scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class HttpConnectionManager : Singleton<HttpConnectionManager>
{
    /// <summary>
    /// Builds a fresh lookup table from the resultcode_info resource on every call, then returns
    /// the text for result_code. Only result_code affects the output.
    /// </summary>
    private string setErrorText(int result_code, string errorCode, ConnectionID cid, string eMessage)
    {
        string errorCodeText = "";
        string codeText = result_code.ToString();
        string textData = string.Empty;
        Hashtable textHash = new Hashtable();
        // Resources.Load returns null when the asset is missing, which triggers the English
        // fallback below.
        TextAsset textData0 = (TextAsset)Resources.Load("Text/Japanese/resultcode_info", typeof(TextAsset));
        if (textData0 == null) {
            textData0 = (TextAsset)Resources.Load("Text/English/resultcode_info", typeof(TextAsset));
        }
        // Each newline-separated line is one entry of the form code=message.
        string[] textDataLines = textData0.text.Split ('\n'); 

        //Textの配列
        foreach (string line in textDataLines)
        {
            //=で分割したやつリスト

            string[] textDataColum = line.Split ('=');
            // Lines without '=' (such as blank lines) are skipped. With several '=' only the text
            // between the first and second is kept. A repeated key makes Hashtable.Add throw.
            if (2 <= textDataColum.Length)
            {
                textHash.Add(textDataColum [0], textDataColum [1]);
            }
        }

        if (textHash.ContainsKey (codeText)) {
            textData = string.Empty + textHash [codeText];
        } else {
            // For example, code 12345 with no entry gives the text stored under "0" followed by
            // "(12345)". If "0" is also absent, the null concatenates as empty and the result is
            // just "(12345)".
            textData = string.Empty + textHash["0"] + "(" + codeText + ")";
        }

        // Literal backslash-n pairs in the resource become real line breaks.
        errorCodeText = textData.Replace("\\n", "\n");
        return errorCodeText;
    }

    public string GetStaticUrl() {
        return static_url;
    }

    public string GetGameResourceVersion() {
        return applicationGameResourceVersionText;
    }

    /// <summary>
    /// Only records "SceneTitle" as the next scene on SceneController. Nothing is loaded in this
    /// method.
    /// </summary>
    private void applicationReset(){        
        Singleton<SceneController>.Instance.SetNextSceneName("SceneTitle");
    }

    /// <summary>
    /// True for 10001–10018, 10020–10023, 19998, 19999 and 99999. Every other code is false,
    /// including 10019 and 10024–10027.
    /// </summary>
    private bool checkResultCodeIsReboot(int result_code)
    {
        switch (result_code)
        {
            case 10001: return true;//エラー終了
            case 10002: return true;//バージョンエラー"
            case 10003: return true;//リトライエラー"
            case 10004: return true;//拒否リクエストエラー"
            case 10005: return true;//SYSTEMハッシュ値不正エラー"
            case 10006: return true;//メモリ領域ロックエラー"
            case 10007: return true;//パラメーターエラー"
            case 10008: return true;//予期せぬエラー"
            case 10009: return true;//サーバ負荷エラー"
            case 10010: return true;//入場エラー"
            case 10011: return true;//購入失敗"
            case 10012: return true;//ストアの購入ボタンを押した際の通信エラー"
            case 10013: return true;//該当の有料石を購入する前提で呼ばれているAPIが有料石不足で呼ばれたとき"
            case 10014: return true;//バグ報告データの認証エラー"
            case 10015: return true;//パスワードリセットコードの認証エラー"
            case 10016: return true;//パスワードリセットコードの送信エラー"
            case 10017: return true;//パスワードのリセットエラー"
            case 10018: return true;//削除されているアカウントへのログイン"
            case 10020: return true;//アプリバージョン更新時のエラー"
            case 10021: return true;//会員登録（ユーザー名・パスワード認証方式）のバリデーションエラー"
            case 10022: return true;//会員登録（ユーザー名・パスワード認証方式）の通信エラー"
            case 10023: return true;//一度正常にログインしたことのない引継ぎコードでの引継ぎ"
            case 19998: return true;//クライアント独自："HTTP通信エラー"
            case 19999: return true;//クライアント独自："リクエスト失敗エラー（エラコードが返ってこなかった》")
            case 99999: return true;//クライアント独自："その他。サイト障害など"

            default: return false;
        }
    }    

    /// <summary>
    /// Returns false for exactly the codes checkResultCodeIsReboot accepts and true for all others.
    /// The explicit true cases (10019, 10024–10027, 20001–20012, 0) give the same result the
    /// default would.
    /// </summary>
    private bool checkResultCodeIsThrough(int result_code)
    {
        switch (result_code)
        {
            case 10001: return false;//エラー終了
            case 10002: return false;//バージョンエラー"
            case 10003: return false;//リトライエラー"
            case 10004: return false;//拒否リクエストエラー"
            case 10005: return false;//SYSTEMハッシュ値不正エラー"
            case 10006: return false;//メモリ領域ロックエラー"
            case 10007: return false;//パラメーターエラー"
            case 10008: return false;//予期せぬエラー"
            case 10009: return false;//サーバ負荷エラー"
            case 10010: return false;//入場エラー"
            case 10011: return false;//購入失敗"
            case 10012: return false;//ストアの購入ボタンを押した際の通信エラー"
            case 10013: return false;//該当の有料石を購入する前提で呼ばれているAPIが有料石不足で呼ばれたとき"
            case 10014: return false;//バグ報告データの認証エラー"
            case 10015: return false;//パスワードリセットコードの認証エラー"
            case 10016: return false;//パスワードリセットコードの送信エラー"
            case 10017: return false;//パスワードのリセットエラー"
            case 10018: return false;//削除されているアカウントへのログイン"
            case 10019: return true;//メンテナンス
            case 10020: return false;//アプリバージョン更新時のエラー"
            case 10021: return false;//会員登録（ユーザー名・パスワード認証方式）のバリデーションエラー"
            case 10022: return false;//会員登録（ユーザー名・パスワード認証方式）の通信エラー"
            case 10023: return false;//一度正常にログインしたことのない引継ぎコードでの引継ぎ"
            case 10024: return true;//アカウントの凍結"
            case 10025: return true;//一時的なログイン制限"
            case 10026: return true;//詐欺被害者の登録"                        
            case 10027: return true;//チェックサム不一致
            case 19998: return false;//クライアント独自："HTTP通信エラー"
            case 19999: return false;//クライアント独自："リクエスト失敗エラー（エラコードが返ってこなかった》")
            case 99999: return false;//クライアント独自："その他。サイト障害など"
            case 20001: return true;//クライアント独自
            case 20002: return true;//クライアント独自
            case 20003: return true;//クライアント独自
            case 20004: return true;//クライアント独自
            case 20005: return true;//クライアント独自
            case 20006: return true;//クライアント独自
            case 20007: return true;//クライアント独自
            case 20008: return true;//クライアント独自
            case 20009: return true;//クライアント独自
            case 20010: return true;//クライアント独自
            case 20011: return true;//クライアント独自
            case 20012: return true;//クライアント独自

            case 0: return true;//処理なし
            default: return true;
        }
    }

    private void openAppStoreUrl()
    {
        // The URL comes from gameManagerComponent.AppDownloadUrl.
        Application.OpenURL(gameManagerComponent.AppDownloadUrl);
    }

    //辞書型構造を、Hashtable型に変換
    private Hashtable toHashtable<TKey, TValue> (Dictionary<TKey, TValue> dic){
        Hashtable hashtbl = new Hashtable();
        foreach (KeyValuePair<TKey, TValue> kv in dic) {
            // Assigning through the indexer stores each pair under its key.
            hashtbl[kv.Key] = kv.Value;
        }
        return hashtbl;
    }

    //Hashtable型を、Dictionary型に変換
    private Dictionary<string, string> toDictionary(Hashtable hashtbl){
        Dictionary<string, string> dic = new Dictionary<string, string>();

        foreach(DictionaryEntry entry in hashtbl) {
            // Both key and value are stored as their ToString form. Keys whose strings match
            // collapse to the last one seen. A null value throws here.
            dic[entry.Key.ToString()] = entry.Value.ToString();
        }
        return dic;
    }

    public string GetAvatarImageURL()
    {
        // A null or empty avatar_image_url falls back to api_url.
        return avatar_image_url == null || avatar_image_url.Length == 0 ? api_url : avatar_image_url;
    }

	public string GetApplicationAPIVersion()
	{
		return applicationAPIVersion;
	}
}
