using UnityEngine;

/// <summary>
/// Login bonus window of the my page, made by SceneMyPage.createLoginBonus. Closing it lets
/// SceneMyPage show the next bonus, if any.
/// </summary>
public class LoginBonus : MonoBehaviour {

	/// <summary>
	/// Renamed before Destroy, which only takes effect at the end of the frame, so that the next
	/// window's "LoginBonus" path finds the new one.
	/// </summary>
	public void ButtonActionClose () {
		gameObject.name = "_LoginBonus";
		Destroy(gameObject);
		GameObject.Find("/SceneMyPage").GetComponent<SceneMyPage>().ReceiveButtonAction("LoginBonusClose", 0);
	}
}
