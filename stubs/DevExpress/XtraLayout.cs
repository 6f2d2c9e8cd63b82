// Stand-in for DevExpress WinForms (no registry serves it), written from the project's callers:
// DevExpress.XtraLayout (the Speed Dial's layout: items placed where the designer put them, the
// free rows and columns sharing what the fixed ones leave), and the using-only DevExpress.XtraTab.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType
    {
        Default,
        SupportHorzAlignment,
        Custom
    }

    public class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public bool TextVisible { get; set; } = true;

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>Places one control; a MaxSize side equal to its Size side keeps that side fixed (0 = unbounded).</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Size TextSize { get; set; }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
    }

    /// <summary>
    /// Lays its Root's items out at their design positions, scaled to the control: the rows and
    /// columns between item edges keep their size when an item fixes it (MaxSize), the others share the rest.
    /// </summary>
    public class LayoutControl : Control, ISupportInitialize
    {
        public LayoutControlGroup Root { get; set; }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            var items = Root?.Items.OfType<LayoutControlItem>().Where(i => i.Control != null).ToList();
            if (items == null || items.Count == 0)
            {
                return;
            }
            var xs = MapEdges(items, i => i.Location.X, i => i.Size.Width, i => i.MaxSize.Width, ClientSize.Width);
            var ys = MapEdges(items, i => i.Location.Y, i => i.Size.Height, i => i.MaxSize.Height, ClientSize.Height);
            foreach (var item in items)
            {
                item.Control.Bounds = Rectangle.FromLTRB(xs[item.Location.X], ys[item.Location.Y], xs[item.Location.X + item.Size.Width], ys[item.Location.Y + item.Size.Height]);
            }
        }

        /// <summary>Where each design edge on one axis lands when the axis is the given size.</summary>
        private static Dictionary<int, int> MapEdges(List<LayoutControlItem> items, Func<LayoutControlItem, int> start, Func<LayoutControlItem, int> length, Func<LayoutControlItem, int> max, int size)
        {
            var edges = items.SelectMany(i => new[] { start(i), start(i) + length(i) }).Distinct().OrderBy(e => e).ToList();
            bool IsFixed(int from, int to) => items.Any(i => start(i) == from && start(i) + length(i) == to && max(i) == length(i));
            int fixedTotal = 0;
            for (int k = 0; k + 1 < edges.Count; k++)
            {
                fixedTotal += IsFixed(edges[k], edges[k + 1]) ? edges[k + 1] - edges[k] : 0;
            }
            int free = edges.Last() - edges[0] - fixedTotal;
            int room = Math.Max(0, size - edges[0] - fixedTotal);
            var map = new Dictionary<int, int> { [edges[0]] = edges[0] };
            int fixedSoFar = 0, freeSoFar = 0;
            for (int k = 0; k + 1 < edges.Count; k++)
            {
                int span = edges[k + 1] - edges[k];
                if (IsFixed(edges[k], edges[k + 1]) || free == 0)
                {
                    fixedSoFar += span;
                }
                else
                {
                    freeSoFar += span;
                }
                map[edges[k + 1]] = edges[0] + fixedSoFar + (free == 0 ? 0 : freeSoFar * room / free);
            }
            return map;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            PerformLayout();
        }
    }
}

namespace DevExpress.XtraTab
{
    /// <summary>Nothing of this namespace is called; a file names it in a using line only.</summary>
    internal static class NamespaceMarker
    {
    }
}
