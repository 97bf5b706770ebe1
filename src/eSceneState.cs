/// <summary>
/// Values of SceneObject.sceneState on the title screen.
/// </summary>
public static class eSceneState
{
	/// <summary>
	/// Taking taps; sceneState starts at this value.
	/// </summary>
	public const int Normal = 0;

	/// <summary>
	/// A scene change has begun; further taps are ignored.
	/// </summary>
	public const int ChangeScene = 1;
}
