using System.Collections.Generic;
using UnityEngine;

namespace ixbeZa
{
	/// <summary>
	/// The paint canvas, one pixel per screen pixel. While Common.CAN_PAINT holds, each finger paints
	/// a round brush of Common.paintColor along its path.
	/// </summary>
	public class MobilePaint : MonoBehaviour
	{
		public int brushRadius = 16;
		public Color canvasColor = Color.white;

		private Texture2D canvas;
		private Texture2D maskImage;
		private Dictionary<int, Vector2> lastPoints = new Dictionary<int, Vector2>();

		void Awake()
		{
			PaintManager.mobilePaint = this;
			canvas = new Texture2D(Screen.width, Screen.height);
			Color32[] pixels = canvas.GetPixels32();
			for (int i = 0; i < pixels.Length; i++) pixels[i] = canvasColor;
			canvas.SetPixels32(pixels);
		}

		void Update()
		{
			foreach (Touch touch in Input.touches)
			{
				Vector2 from;
				if (touch.phase == TouchPhase.Began || !lastPoints.TryGetValue(touch.fingerId, out from)) from = touch.position;
				lastPoints[touch.fingerId] = touch.position;
				if (touch.phase == TouchPhase.Ended) lastPoints.Remove(touch.fingerId);

				if (Common.CAN_PAINT) paintLine(from, touch.position);
			}
		}

		// Stamps the brush every half radius from one point to the next, so a quick stroke has no gaps.
		void paintLine(Vector2 from, Vector2 to)
		{
			int steps = 1 + (int)(Vector3.Distance(from, to) * 2 / brushRadius);
			for (int i = 0; i <= steps; i++)
			{
				Vector3 centre = Vector3.Lerp(from, to, (float)i / steps);
				for (int y = -brushRadius; y <= brushRadius; y++)
					for (int x = -brushRadius; x <= brushRadius; x++)
						if (x * x + y * y <= brushRadius * brushRadius)
							canvas.SetPixel((int)centre.x + x, (int)centre.y + y, Common.paintColor);
			}
		}

		/// <summary>
		/// The colouring picture, of the canvas's size, drawn over the painting in a screenshot.
		/// </summary>
		public void SetMaskImage(Texture2D mask)
		{
			maskImage = mask;
		}

		/// <summary>
		/// A new texture of the canvas, with the mask drawn over it, by its alpha, when paintMode isn't 0.
		/// </summary>
		public Texture2D GetScreenshot(int paintMode)
		{
			Color32[] pixels = canvas.GetPixels32();
			if (paintMode != 0)
			{
				Color32[] mask = maskImage.GetPixels32();
				for (int i = 0; i < pixels.Length; i++)
				{
					int a = mask[i].a;
					pixels[i] = new Color32(over(mask[i].r, pixels[i].r, a), over(mask[i].g, pixels[i].g, a),
						over(mask[i].b, pixels[i].b, a), (byte)System.Math.Max(a, pixels[i].a));
				}
			}
			Texture2D screenshot = new Texture2D(canvas.width, canvas.height);
			screenshot.SetPixels32(pixels);
			return screenshot;
		}

		static byte over(byte top, byte bottom, int alpha)
		{
			return (byte)((top * alpha + bottom * (255 - alpha)) / 255);
		}
	}
}
