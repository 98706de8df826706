// Stand-in for the Unity engine's UI (namespace UnityEngine.UI): texts, images and sliders keep
// their values; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	/// <summary>
	/// The value stays between minValue and maxValue, 0 and 1 unless the scene sets them.
	/// </summary>
	public class Slider : Behaviour
	{
		public float minValue = 0;
		public float maxValue = 1;
		float current;

		public float value
		{
			get { return current; }
			set { current = System.Math.Clamp(value, minValue, maxValue); }
		}
	}
}
