/*
 * Draws and caches small toolbar images: a dark rounded badge with centered text, a yellow rounded
 * square with a folded top-right corner, and a 16-pixel image rendered from an SVG resource with
 * the default look and feel. Each public getter builds its image on its first call and returns
 * that same instance afterwards. Both bitmaps get their outline from the shared rounded-rectangle
 * helper.
 */
namespace ZaldeRix.App.Windowing
{
	using DevExpress.LookAndFeel;
	using DevExpress.Utils.Controls;
	using Localization;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Text;

	internal static class ToolbarIcons
	{
		private static readonly Color BadgeBackColor = Color.FromArgb(15, 17, 21);
		private static readonly Color BadgeBorderColor = Color.FromArgb(51, 56, 68);
		private static readonly Color BadgeTextColor = Color.FromArgb(143, 214, 122);
		private static readonly Color CornerFillColor = Color.FromArgb(245, 224, 122);
		private static readonly Color CornerFoldColor = Color.FromArgb(217, 194, 95);
		private static Bitmap _badge;
		private static Bitmap _corner;
		private static Image _svgImage;

		public static Bitmap GetBadge()
		{
			return _badge ?? (_badge = CreateBadge());
		}

		public static Bitmap GetCorner()
		{
			return _corner ?? (_corner = CreateCorner());
		}

		public static Image GetSvgImage()
		{
			return _svgImage ?? (_svgImage = ImageHelper.CreateImageFromSvgImage(ImageResources.ResourceIcon45(), new Size(16, 16), UserLookAndFeel.Default));
		}

		private static Bitmap CreateBadge()
		{
			Bitmap bitmap = new Bitmap(20, 14);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
				// The path spans 19x13 inside a 20x14 bitmap, so the 1-pixel border drawn along
				// the Right and Bottom edges still lands inside the bitmap.
				using (GraphicsPath path = CreateRoundedRectangle(new Rectangle(0, 0, 19, 13), 3))
				using (SolidBrush fill = new SolidBrush(BadgeBackColor))
				using (Pen border = new Pen(BadgeBorderColor))
				{
					graphics.FillPath(fill, path);
					graphics.DrawPath(border, path);
				}

				using (Font font = new Font(StringTable.GetString250(), 6.5f, FontStyle.Bold))
				using (SolidBrush textBrush = new SolidBrush(BadgeTextColor))
				{
					SizeF textSize = graphics.MeasureString(StringTable.GetString257(), font);
					// Centers the text in the 20x14 badge and then lifts it one pixel. For
					// example, a text width of 14 gives x = (20 - 14) / 2 = 3.
					graphics.DrawString(StringTable.GetString257(), font, textBrush, (20f - textSize.Width) / 2f, (14f - textSize.Height) / 2f - 1f);
				}
			}
			return bitmap;
		}

		private static Bitmap CreateCorner()
		{
			Bitmap bitmap = new Bitmap(16, 16);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				using (GraphicsPath path = CreateRoundedRectangle(new Rectangle(0, 0, 15, 15), 2))
				using (SolidBrush fill = new SolidBrush(CornerFillColor))
				{
					graphics.FillPath(fill, path);
				}

				// This triangle covers the top-right 6x6 corner. It is filled after the body, so
				// the darker fold is painted over it.
				Point[] fold = new Point[]
				{
			        new Point(10, 0),
			        new Point(16, 0),
			        new Point(16, 6)
				};
				using (SolidBrush foldBrush = new SolidBrush(CornerFoldColor))
				{
					graphics.FillPolygon(foldBrush, fold);
				}
			}
			return bitmap;
		}

		private static GraphicsPath CreateRoundedRectangle(Rectangle bounds, int radius)
		{
			// Each corner arc sits in a diameter-sized square, and the start angles 180, 270, 0
			// and 90 trace the corners clockwise from top-left. GraphicsPath links consecutive
			// arcs with straight lines, and CloseFigure adds the left edge. For example, radius 3
			// on (0,0,19,13) puts 6x6 arc boxes at (0,0), (13,0), (13,7) and (0,7).
			int diameter = radius*2;
			GraphicsPath path = new GraphicsPath();
			path.AddArc(bounds.X, bounds.Y, diameter, diameter, 180f, 90f);
			path.AddArc(bounds.Right - diameter, bounds.Y, diameter, diameter, 270f, 90f);
			path.AddArc(bounds.Right - diameter, bounds.Bottom - diameter, diameter, diameter, 0f, 90f);
			path.AddArc(bounds.X, bounds.Bottom - diameter, diameter, diameter, 90f, 90f);
			path.CloseFigure();
			return path;
		}
	}
}
