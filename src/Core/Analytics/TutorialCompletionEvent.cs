/*
 * Holds a tutorial id plus a success flag that is always true, set only by its initializer.
 */
namespace Zaltanix.Core.Analytics
{
	public class TutorialCompletionEvent : IEvent
	{
		public readonly string tutorialId;
		public readonly bool success = true;

		public TutorialCompletionEvent (string newTutorialId)
		{
			tutorialId = newTutorialId;
		}
	}
}
