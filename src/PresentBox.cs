using UnityEngine;

/// <summary>
/// Present box window of the my page, made by SceneMyPage.PresentGetListConnectionCallBack.
/// </summary>
public class PresentBox : MonoBehaviour {

	/// <summary>
	/// Renamed before Destroy, which only takes effect at the end of the frame, so that the
	/// "PresentBox" path no longer finds a closed box.
	/// </summary>
	public void ButtonActionClose () {
		GameObject.Find("/MainFrame").GetComponentInChildren<CRIManager>().PlaySE("menu_kettei2");
		gameObject.name = "_PresentBox";
		Destroy(gameObject);
	}
}
