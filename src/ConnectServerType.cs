/// <summary>接続先サーバーの種類</summary>
public enum ConnectServerType
{
	/// <summary>
	/// The production server: requests and replies are encrypted with EncodeAes.
	/// </summary>
	Product
}
