// Stand-in for Unity's UI package (plain stand-in): graphics, text, images, buttons and layouts as data; nothing is drawn.
namespace UnityEngine.UI
{
	public enum CanvasUpdate { Prelayout, Layout, PostLayout, PreRender, LatePreRender }

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		/// <summary>The alpha last asked for by CrossFadeAlpha, kept apart from color as the engine keeps it.</summary>
		public float crossFadeAlpha = 1f;
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { crossFadeAlpha = alpha; }
	}

	public class Text : Graphic
	{
		public string text = "";
		public TextAnchor alignment;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class ScrollRect : Behaviour
	{
		public Vector2 normalizedPosition;
		public void Rebuild(CanvasUpdate executing) { }
	}

	public class GridLayoutGroup : Behaviour
	{
		public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
		public Vector2 cellSize, spacing;
		public int constraintCount;
		public Constraint constraint;
		public TextAnchor childAlignment;
	}
}
