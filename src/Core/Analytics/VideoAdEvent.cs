/*
 * Video ad event with the fixed name "VIDEO", an action from the nested enum, and an optional zone
 * and provider that default to null; these three can be reassigned. Neither provider handles it:
 * AppsFlyer returns true, the editor returns false.
 */
namespace Zaltanix.Core.Analytics
{
	public class VideoAdEvent : IEvent
	{
		public enum VIDEO_AD_EVENT_ACTION
		{
			Printed,
			Cancelled,
			Saw,
			Available,
			NoVideos,
			MaxVideos,
			GoldBirdFail
		}

		public readonly string Name;
		public VIDEO_AD_EVENT_ACTION action;
		public string zone;
		public string adProvider;
		
		public VideoAdEvent (VIDEO_AD_EVENT_ACTION newAction, string newZone = null, string newAdProvider = null)
		{
			Name = "VIDEO";
			action = newAction;
			zone = newZone;
			adProvider = newAdProvider;
		}
	}
}
