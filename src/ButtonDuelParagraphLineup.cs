using UnityEngine;

/// <summary>
/// Lineup button of a duel paragraph in the story: opens the opponent's lineup page set by
/// SceneStoryDetailMenu in MainFrame's web view.
/// </summary>
public class ButtonDuelParagraphLineup : MonoBehaviour {

	public string LineupURL;

	public void ButtonAction () {
		GameObject mainFrame = GameObject.Find("/MainFrame");
		mainFrame.GetComponentInChildren<CRIManager>().PlaySE("menu_kettei2");
		mainFrame.GetComponent<MainFrame>().OpenWebView(LineupURL, 0, 0, 0, 150, false);
	}
}
