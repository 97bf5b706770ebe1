/*
 * Gives API result codes: Success is 0 and the errors are 100 to 102.
 */
namespace Kayac.Lobi.SDK
{
	public enum APIStatusCode
	{
		Success,
		NetworkError = 100,
		ResponseError = 101,
		FatalError = 102
	}
}
