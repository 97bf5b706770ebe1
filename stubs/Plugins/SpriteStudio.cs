// Stand-in for the SpriteStudio 5 player (Script_SpriteStudio_Root, Script_SpriteStudio_ManagerDraw, Library_SpriteStudio): draws nothing, an animation ends after its length.
using UnityEngine;

/// <summary>
/// The root of a SpriteStudio animation. A play lasts AnimationLength simulated seconds per
/// time it is played, then the animation ends.
/// </summary>
public class Script_SpriteStudio_Root : MonoBehaviour
{
	/// <summary>
	/// Every animation lasts this long, in seconds of Time.time.
	/// </summary>
	private const float AnimationLength = 5.0f;

	public enum PlayStyle
	{
		NO_CHANGE = -1
	}

	public Script_SpriteStudio_ManagerDraw InstanceManagerDraw;
	public GameObject InstanceGameObjectControl;

	private bool isPlaying;
	private int timesPlay = 1;
	private float playStartTime;

	/// <summary>
	/// TimesPlay: -1 keeps the previous count (1 at first), 0 plays until AnimationStop,
	/// n plays n times. The other arguments change nothing here.
	/// </summary>
	public bool AnimationPlay(int No = -1, int TimesPlay = -1, int FrameInitial = -1, float RateSpeed = 0.0f, PlayStyle KindStylePlay = PlayStyle.NO_CHANGE, string LabelStart = "", int FrameOffsetStart = int.MinValue, string LabelEnd = "", int FrameOffsetEnd = int.MaxValue)
	{
		if (0 <= TimesPlay)
		{
			timesPlay = TimesPlay;
		}
		isPlaying = true;
		playStartTime = Time.time;
		return true;
	}

	public void AnimationStop()
	{
		isPlaying = false;
	}

	public bool StatusIsPlaying
	{
		get
		{
			if (!isPlaying)
			{
				return false;
			}
			return timesPlay == 0 || Time.time - playStartTime < AnimationLength * timesPlay;
		}
	}
}

/// <summary>
/// The draw manager of SpriteStudio animations; it only holds its camera.
/// </summary>
public class Script_SpriteStudio_ManagerDraw : MonoBehaviour
{
	public Camera CameraTarget;
}

namespace Library_SpriteStudio
{
	public static class Miscellaneousness
	{
		public static class Asset
		{
			/// <summary>
			/// Makes an instance of the prefab as a child of the parent and returns it. An old
			/// instance given is kept unless a renewal is asked for.
			/// </summary>
			public static GameObject PrefabInstantiateChild(GameObject InstanceGameObjectParent, GameObject InstancePrefab, GameObject InstanceGameObjectOld, bool FlagInstanceUnderControlRenew)
			{
				if (null != InstanceGameObjectOld)
				{
					if (!FlagInstanceUnderControlRenew)
					{
						return InstanceGameObjectOld;
					}
					Object.Destroy(InstanceGameObjectOld);
				}
				GameObject instance = Object.Instantiate(InstancePrefab);
				instance.name = InstancePrefab.name;
				if (null != InstanceGameObjectParent)
				{
					instance.transform.SetParent(InstanceGameObjectParent.transform);
				}
				return instance;
			}
		}
	}
}

namespace Library_SpriteStudio.KeyFrame
{
	/// <summary>
	/// Gives this namespace, which Script_SpriteStudio_ControlPrefab imports, a type so that it exists.
	/// </summary>
	internal static class NamespaceMark
	{
	}
}

namespace Library_SpriteStudio.MeshData
{
	/// <summary>
	/// Gives this namespace, which Script_SpriteStudio_ControlPrefab imports, a type so that it exists.
	/// </summary>
	internal static class NamespaceMark
	{
	}
}

namespace Library_SpriteStudio.Unsafe
{
	/// <summary>
	/// Gives this namespace, which Script_SpriteStudio_ControlPrefab imports, a type so that it exists.
	/// </summary>
	internal static class NamespaceMark
	{
	}
}
