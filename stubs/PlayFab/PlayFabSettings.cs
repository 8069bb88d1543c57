// Stand-in for PlayFab's shared settings (PlayFab SDK, an online service that is not rebuilt here).
namespace PlayFab
{
	public static class PlayFabSettings
	{
		/// <summary>The game's title on the service; logins fail while it is empty.</summary>
		public static string TitleId;
	}
}
