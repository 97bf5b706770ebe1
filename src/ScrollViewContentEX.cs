using UnityEngine;
using UnityEngine.Networking;

public class ScrollViewContentEX : MonoBehaviour {

	public int index;

	/// <summary>
	/// Always sends to the root MainFrame object's ReceiveButtonActionEX, with this object's name
	/// and index, whatever the current scene.
	/// </summary>
	public void ButtonAction () {
		string sceneName = Singleton<SceneController>.Instance.GetCurrentSceneName ();
		GameObject activeSceneObject = GameObject.Find("/MainFrame");
		if(activeSceneObject != null){
			MainFrame so = activeSceneObject.GetComponent<MainFrame> ();
			if(so != null){
				so.ReceiveButtonActionEX( this.gameObject.name, index );
			}
		}
	}
}
