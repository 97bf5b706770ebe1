/*
 * On Start, instantiates the prefab in PrefabUnderControl as a child of this object. If that child
 * carries a Script_SpriteStudio_Root, the root is pointed back at this object. The root also gets
 * this object's draw manager, but only when it has none of its own.
 */
using UnityEngine;
using Library_SpriteStudio.KeyFrame;
using Library_SpriteStudio.MeshData;
using Library_SpriteStudio.Unsafe;


[System.Serializable]
[ExecuteInEditMode]
public class Script_SpriteStudio_ControlPrefab : MonoBehaviour	// Ver.1.3.0
{
	public Script_SpriteStudio_ManagerDraw InstanceManagerDraw;
	public Object PrefabUnderControl = null;

	// Start is called before the first frame update
	private void Start()
	{
		if(null  != PrefabUnderControl)
		{
			// The stored Object is cast to GameObject, so only a prefab GameObject is expected in
			// this field.
			GameObject objectControlChild = Library_SpriteStudio.Miscellaneousness.Asset.PrefabInstantiateChild(gameObject,
																												(GameObject)PrefabUnderControl,
																												null,
																												false
																											);
			if(null != objectControlChild)
			{
				Script_SpriteStudio_Root	scriptRoot = objectControlChild.gameObject.GetComponent<Script_SpriteStudio_Root>();
				if(null != scriptRoot)
				{
					scriptRoot.InstanceGameObjectControl = gameObject;
					// A draw manager already set on the root is kept; this one is only a fallback.
					if(null == scriptRoot.InstanceManagerDraw)
					{
						scriptRoot.InstanceManagerDraw = InstanceManagerDraw;
					}
				}
			}
		}
	}
}
