/*
 * Button handler for a list item: passes its GameObject name and index to the MainFrame component
 * on the root MainFrame object, and does nothing if either is missing.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ScrollViewContentEX : MonoBehaviour {

	public int index;

	public void ButtonAction () {
		string sceneName = Singleton<SceneController>.Instance.GetCurrentSceneName ();
		GameObject mainFrameObject = GameObject.Find("/MainFrame");
		if(mainFrameObject != null){
			MainFrame mainFrame = mainFrameObject.GetComponent<MainFrame> ();
			if(mainFrame != null){
				mainFrame.ReceiveButtonActionEX( this.gameObject.name, index );
			}
		}
	}
}
