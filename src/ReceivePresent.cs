using UnityEngine;

/// <summary>
/// Window listing the presents just received, made by SceneMyPage.PresentDeleteConnectionCallBack.
/// </summary>
public class ReceivePresent : MonoBehaviour {

	/// <summary>
	/// SceneMyPage closes it and fetches the present list again.
	/// </summary>
	public void ButtonActionClose () {
		GameObject.Find("/SceneMyPage").GetComponent<SceneMyPage>().ReceiveButtonAction("ReceivePresent", 0);
	}
}
