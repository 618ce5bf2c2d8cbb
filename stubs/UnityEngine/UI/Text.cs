// Stand-in for Unity's UI Text: the string it shows. The host prints it on `show`.
namespace UnityEngine.UI {

	public class Text : Component {
		public string text = string.Empty;
	}
}
