// Stand-in for the GameAnalytics SDK: the call is printed, nothing is sent.
namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void SetCustomDimension01 (string customDimension)
		{
			System.Console.WriteLine("GameAnalytics.SetCustomDimension01(" + customDimension + ")");
		}
	}
}
