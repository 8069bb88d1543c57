// Stand-in for PlayFab's PlayFabError (PlayFab SDK, an online service that is not rebuilt here).
namespace PlayFab
{
	public class PlayFabError
	{
		readonly string apiEndpoint;
		readonly string errorMessage;

		internal PlayFabError(string apiEndpoint, string errorMessage)
		{
			this.apiEndpoint = apiEndpoint;
			this.errorMessage = errorMessage;
		}

		public string GenerateErrorReport()
		{
			return apiEndpoint + ": " + errorMessage;
		}
	}
}
