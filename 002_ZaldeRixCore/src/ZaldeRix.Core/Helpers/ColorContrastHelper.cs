using System.Drawing;

namespace ZaldeRix.Core.Helpers
{
    /// <summary>
    /// Helper for color-related operations (contrast, brightness, etc.).
    /// </summary>
    public static class ColorContrastHelper
    {
        /// <summary>
        /// Returns black or white, whichever contrasts best with the background.
        /// </summary>
        public static Color GetContrastingTextColor(Color background)
        {
            // Perceived brightness formula
            double brightness = (0.299 * background.R + 0.587 * background.G + 0.114 * background.B) / 255.0;

            // Uses Rec. 601 luma weights. Mid grey (128,128,128) gives 0.502 and black text, and
            // pure red gives 0.299 and white text. Exactly 0.5 picks white.
            return brightness > 0.5 ? Color.Black : Color.White;
        }
    }
}
