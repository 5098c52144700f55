// Stand-in for the IGAWorks Android plugin (analytics sessions and the Adpopcorn offerwall): records the calls.
public static class IgaworksUnityPluginAOS
{
	/// <summary>
	/// Only records the call; nothing reaches Android.
	/// </summary>
	public static void InitPlugin() { PluginCalls.Add("IgaworksUnityPluginAOS.InitPlugin"); }

	public static class Common
	{
		public static void startApplication() { PluginCalls.Add("IgaworksUnityPluginAOS.Common.startApplication"); }

		public static void startSession() { PluginCalls.Add("IgaworksUnityPluginAOS.Common.startSession"); }

		public static void endSession() { PluginCalls.Add("IgaworksUnityPluginAOS.Common.endSession"); }

		public static void setUserId(string userId) { PluginCalls.Add("IgaworksUnityPluginAOS.Common.setUserId(" + userId + ")"); }
	}

	public static class Adpopcorn
	{
		public static void openOfferwall() { PluginCalls.Add("IgaworksUnityPluginAOS.Adpopcorn.openOfferwall"); }
	}
}
