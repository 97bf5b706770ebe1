using UnityEngine;
using UnityEngine.UI;

using System.Xml.Serialization;

public class SceneDebug : SceneObject
{
    // Use this for initialization
    public override void Start () {
        base.Start();
    }

    protected override void initialize()
    {
		base.initialize ();
    }
	
	// Update is called once per frame
	public void Update () {

		// The first frame runs initialize once. Every later frame does nothing.
		if (isInitialized == false) {
			if (isStartInitialize == false) {

				isStartInitialize = true;
				initialize ();
				isInitialized = true;
			}
            return;
		} else if (isActive == true) {
        }
	}

    public override void SceneEnable()
    {
        base.SceneEnable();
    }

    public override void SceneDisable()
    {
        base.SceneDisable();
    }
}
