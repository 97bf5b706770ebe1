/*
 * Button handler for a list item: sends its GameObject name and index to the SceneObject on the
 * root object named after the current scene, and does nothing if either is missing.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ScrollViewContent : MonoBehaviour {

	public int index;

	public void ButtonAction () {
		string sceneName = Singleton<SceneController>.Instance.GetCurrentSceneName ();
		GameObject activeSceneObject = GameObject.Find("/" + sceneName);
		if(activeSceneObject != null){
			SceneObject so = activeSceneObject.GetComponent<SceneObject> ();
			if(so != null){
				so.ReceiveButtonAction( this.gameObject.name, index );
			}
		}
	}

}
