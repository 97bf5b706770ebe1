// Stand-in for CRIWARE ADX2 audio (CriAtom, CriAtomSource): plays nothing, keeps cue, status and volume.
using UnityEngine;

/// <summary>
/// The audio library's entry point.
/// </summary>
public static class CriAtom
{
	/// <summary>
	/// Registers a cue sheet by name. Nothing is loaded.
	/// </summary>
	public static void AddCueSheet(string name, string acbFile, string awbFile)
	{
	}
}

/// <summary>
/// A sound source. A cue plays until it is stopped or CueLength simulated seconds have passed.
/// </summary>
public class CriAtomSource : MonoBehaviour
{
	/// <summary>
	/// Every cue lasts this long, in seconds of Time.time.
	/// </summary>
	private const float CueLength = 1.0f;

	public enum Status
	{
		Stop,
		Playing,
		PlayEnd
	}

	public string cueName;
	public string cueSheet;
	public float volume = 1.0f;
	public bool use3dPositioning = true;

	private bool isPlaying;
	private float playStartTime;

	public Status status
	{
		get
		{
			if (!isPlaying)
			{
				return Status.Stop;
			}
			return (Time.time - playStartTime < CueLength) ? Status.Playing : Status.PlayEnd;
		}
	}

	public void Play(string cueName)
	{
		this.cueName = cueName;
		isPlaying = true;
		playStartTime = Time.time;
	}

	public void Stop()
	{
		isPlaying = false;
	}
}
