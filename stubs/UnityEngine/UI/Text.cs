// Stand-in for the Unity engine: the UI Text component.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
