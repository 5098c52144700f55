// Stand-in for the Tapjoy plugin (TapjoyUnity.Tapjoy): records the user id and the offerwall call.
namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static void SetUserID(string userId) { PluginCalls.Add("Tapjoy.SetUserID(" + userId + ")"); }

		public static void ShowOffers() { PluginCalls.Add("Tapjoy.ShowOffers"); }
	}
}
