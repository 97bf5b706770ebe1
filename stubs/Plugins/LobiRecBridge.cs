// Stand-in for the Lobi recording SDK (Kayac.Lobi.SDK.LobiRecBridge): records nothing, prints what it is asked.
using UnityEngine;

namespace Kayac.Lobi.SDK
{
	/// <summary>
	/// Reports recording as supported so that the option can be switched on; every call is only
	/// printed.
	/// </summary>
	public static class LobiRecBridge
	{
		public static bool IsSupported()
		{
			return true;
		}

		public static void StartCapturing()
		{
			Debug.Log("Lobi: StartCapturing");
		}

		public static void StopCapturing()
		{
			Debug.Log("Lobi: StopCapturing");
		}

		public static void PresentLobiPost(string title, string postDescription, long postScore, string postCategory)
		{
			Debug.Log("Lobi: PresentLobiPost " + title + ", " + postDescription + ", " + postScore + ", " + postCategory);
		}

		public static void SetMicEnable(bool enabled)
		{
			Debug.Log("Lobi: SetMicEnable " + enabled);
		}

		public static void SetMicVolume(float volume)
		{
			Debug.Log("Lobi: SetMicVolume " + volume);
		}

		public static void SetGameSoundVolume(float volume)
		{
			Debug.Log("Lobi: SetGameSoundVolume " + volume);
		}

		public static void SetCapturePerFrame(int frames)
		{
			Debug.Log("Lobi: SetCapturePerFrame " + frames);
		}
	}
}
