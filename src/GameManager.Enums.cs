public partial class GameManager {

	/// <summary>
	/// is_cleared of a story section record (1 when cleared).
	/// </summary>
	public enum IsClearType
	{
		IS_NOT_CLEAR = 0
	}

	/// <summary>
	/// Review request state: ReviewState and PlayerPrefs "ReviewState" (0 until the
	/// player has reviewed), and the count PlayerPrefs "ReviewStateCount" is reset to.
	/// </summary>
	public enum ReviewStateType
	{
		/// <summary>
		/// No request pending; PlayerPrefs' default.
		/// </summary>
		NOT_YET = 0,

		/// <summary>
		/// A request waits to be shown after the story reward window (SceneStory sets 1).
		/// </summary>
		STANDBY = 1,

		/// <summary>
		/// The player went to the store to review.
		/// </summary>
		FINISH = 2,

		/// <summary>
		/// Visits of the story menu before the request is shown again after "No".
		/// </summary>
		REVIEW_COUNT = 3
	}
}
