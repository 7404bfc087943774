// Stands in for the analytics page tracker (analytics.AnalyticsTracker): nothing is sent from this host.
namespace analytics
{
	public static class AnalyticsTracker
	{
		public static void TrackPageView(bool count, string url)
		{
		}

		public static void DispatchPageView()
		{
		}
	}
}
