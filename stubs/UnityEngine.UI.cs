// Stand-in for Unity's UI package (namespace UnityEngine.UI), which cannot be had here: what a
// player reads or presses, kept as plain values.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1f;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
