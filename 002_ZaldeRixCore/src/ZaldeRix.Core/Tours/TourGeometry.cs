/*
 * Rectangle arithmetic for a spotlight overlay, all in host coordinates using
 * System.Drawing.Rectangle, where Right and Bottom are exclusive. It clips a padded target to the
 * host and splits the rest of the host into dim bands around the spotlight. It builds outline bars
 * inside or outside the spotlight. It also chooses a popover position and the offset of its arrow.
 * PlacePopover tries below, above, right and then left of the target within margins. It may retry
 * inside a larger area and otherwise centres the popover in the host with no side.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZaldeRix.Core.Tours
{
    /// <summary>
    /// ArrowOffset is measured from Bounds.Left for Top and Bottom sides, and from Bounds.Top for
    /// Left and Right sides.
    /// </summary>
    public sealed class PopoverPlacement
    {
        public Rectangle Bounds { get; set; }

        public PopoverSide Side { get; set; }

        public int ArrowOffset { get; set; }
    }

    public static class TourGeometry
    {
        /// <summary>
        /// Example: host (0,0,800,600), target (790,10,40,20) and padding 4 inflate to
        /// (786,6,48,28), which clips to (786,6,14,28). No overlap gives Empty.
        /// </summary>
        public static Rectangle SpotlightRect(Rectangle host, Rectangle target, int padding)
        {
            Rectangle inflated = Rectangle.Intersect(Rectangle.Inflate(target, padding, padding), host);
            return inflated.Width <= 0 || inflated.Height <= 0 ? Rectangle.Empty : inflated;
        }

        /// <summary>
        /// Top and bottom bands span the full host width. Left and right bands span only the spot's
        /// height, so the bands never overlap. Add drops bands of zero size, for example when the
        /// spot touches a host edge.
        /// </summary>
        public static List<Rectangle> DimRects(Rectangle host, Rectangle? spot)
        {
            List<Rectangle> result = new List<Rectangle>();
            if (spot == null || spot.Value.IsEmpty)
            {
                result.Add(host);
                return result;
            }
            Rectangle s = spot.Value;
            Add(result, new Rectangle(host.Left, host.Top, host.Width, s.Top - host.Top));
            Add(result, new Rectangle(host.Left, s.Bottom, host.Width, host.Bottom - s.Bottom));
            Add(result, new Rectangle(host.Left, s.Top, s.Left - host.Left, s.Height));
            Add(result, new Rectangle(s.Right, s.Top, host.Right - s.Right, s.Height));
            return result;
        }

        /// <summary>
        /// Outside bars: top and bottom span the inflated width so the corners are filled, and side
        /// bars sit beside the spot. Inside bars: the side bars are shortened by 2*thickness so
        /// they do not overlap the top and bottom bars. Add drops them when the spot is too small.
        /// </summary>
        public static List<Rectangle> OutlineBars(Rectangle spot, int thickness, bool outside)
        {
            List<Rectangle> bars = new List<Rectangle>();
            if (outside)
            {
                Rectangle outer = Rectangle.Inflate(spot, thickness, thickness);
                bars.Add(new Rectangle(outer.Left, outer.Top, outer.Width, thickness));
                bars.Add(new Rectangle(outer.Left, spot.Bottom, outer.Width, thickness));
                bars.Add(new Rectangle(outer.Left, spot.Top, thickness, spot.Height));
                bars.Add(new Rectangle(spot.Right, spot.Top, thickness, spot.Height));
                return bars;
            }
            Add(bars, new Rectangle(spot.Left, spot.Top, spot.Width, thickness));
            Add(bars, new Rectangle(spot.Left, spot.Bottom - thickness, spot.Width, thickness));
            Add(bars, new Rectangle(spot.Left, spot.Top + thickness, thickness, spot.Height - 2 * thickness));
            Add(bars, new Rectangle(spot.Right - thickness, spot.Top + thickness, thickness, spot.Height - 2 * thickness));
            return bars;
        }

        public static PopoverPlacement PlacePopover(Rectangle host, Rectangle? target, Size popover, int gap, int margin, int arrowInset)
        {
            return PlacePopover(host, target, popover, gap, margin, arrowInset, null);
        }

        /// <summary>
        /// roomyArea is tried only when placement in host fails and the target covers less than
        /// three quarters of the host.
        /// </summary>
        public static PopoverPlacement PlacePopover(Rectangle host, Rectangle? target, Size popover, int gap, int margin, int arrowInset, Rectangle? roomyArea)
        {
            // A missing or degenerate target gets a centred popover with Side None.
            if (target == null || target.Value.Width <= 0 || target.Value.Height <= 0)
            {
                return Center(host, popover, margin);
            }
            PopoverPlacement placed = TryPlace(host, target.Value, popover, gap, margin, arrowInset);
            if (placed == null && roomyArea != null && !CoversMostOf(host, target.Value))
            {
                placed = TryPlace(roomyArea.Value, target.Value, popover, gap, margin, arrowInset);
            }
            return placed ?? Center(host, popover, margin);
        }

        private static void Add(List<Rectangle> list, Rectangle r)
        {
            if (r.Width > 0 && r.Height > 0)
            {
                list.Add(r);
            }
        }

        /// <summary>
        /// When the range is inverted, for example a popover wider than the space between margins,
        /// min is returned, pinning to the left or top margin.
        /// </summary>
        private static int Clamp(int value, int min, int max)
        {
            return max < min ? min : Math.Max(min, Math.Min(max, value));
        }

        public static bool CoversMostOf(Rectangle host, Rectangle target)
        {
            Rectangle overlap = Rectangle.Intersect(host, target);
            // long avoids int overflow. The test means overlap is at least 75% of host: host
            // 100x100 is 10000, overlap 80x95 is 7600, and 30400 >= 30000 is true.
            return (long)overlap.Width * overlap.Height * 4 >= (long)host.Width * host.Height * 3;
        }

        /// <summary>
        /// left, right, top and bottom bound the popover's top-left corner. x and y centre it on
        /// the target and are already clamped, so each side test checks only its own axis.
        /// </summary>
        private static PopoverPlacement TryPlace(Rectangle host, Rectangle target, Size popover, int gap, int margin, int arrowInset)
        {
            int left = host.Left + margin;
            int right = host.Right - margin - popover.Width;
            int top = host.Top + margin;
            int bottom = host.Bottom - margin - popover.Height;
            int x = Clamp(target.Left + target.Width / 2 - popover.Width / 2, left, right);
            int y = Clamp(target.Top + target.Height / 2 - popover.Height / 2, top, bottom);

            int below = target.Bottom + gap;
            // Example: host height 600, margin 8 and popover height 100 give bottom 492. Target
            // bottom 380 with gap 10 gives below 390, which is <= 492, so the side is Bottom.
            if (below <= bottom)
            {
                return Build(PopoverSide.Bottom, new Rectangle(x, below, popover.Width, popover.Height), target, arrowInset);
            }
            int above = target.Top - gap - popover.Height;
            if (above >= top)
            {
                return Build(PopoverSide.Top, new Rectangle(x, above, popover.Width, popover.Height), target, arrowInset);
            }
            int rightSide = target.Right + gap;
            if (rightSide <= right)
            {
                return Build(PopoverSide.Right, new Rectangle(rightSide, y, popover.Width, popover.Height), target, arrowInset);
            }
            int leftSide = target.Left - gap - popover.Width;
            if (leftSide >= left)
            {
                return Build(PopoverSide.Left, new Rectangle(leftSide, y, popover.Width, popover.Height), target, arrowInset);
            }
            return null;
        }

        private static PopoverPlacement Center(Rectangle host, Size popover, int margin)
        {
            // Centres in the host. When the popover is larger than the host minus margins, Clamp
            // pins it to the top-left margin.
            int x = Clamp(host.Left + (host.Width - popover.Width) / 2, host.Left + margin, host.Right - margin - popover.Width);
            int y = Clamp(host.Top + (host.Height - popover.Height) / 2, host.Top + margin, host.Bottom - margin - popover.Height);
            return new PopoverPlacement { Bounds = new Rectangle(x, y, popover.Width, popover.Height), Side = PopoverSide.None, ArrowOffset = 0 };
        }

        private static PopoverPlacement Build(PopoverSide side, Rectangle bounds, Rectangle target, int arrowInset)
        {
            int offset;
            if (side == PopoverSide.Bottom || side == PopoverSide.Top)
            {
                // Points the arrow at the target centre, clamped to arrowInset..size-arrowInset.
                // Example: centre x 50, bounds.Left 8, width 300 and inset 16 give 42.
                offset = Clamp(target.Left + target.Width / 2 - bounds.Left, arrowInset, bounds.Width - arrowInset);
            }
            else
            {
                offset = Clamp(target.Top + target.Height / 2 - bounds.Top, arrowInset, bounds.Height - arrowInset);
            }
            return new PopoverPlacement { Bounds = bounds, Side = side, ArrowOffset = offset };
        }
    }
}
