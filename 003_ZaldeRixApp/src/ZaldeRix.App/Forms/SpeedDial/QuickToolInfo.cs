/*
 * Plain data holder bundling a quick tool's name, hint text, SVG icon and click callback.
 */
using DevExpress.Utils.Svg;
using System;

namespace ZaldeRix.App.Forms.SpeedDial
{
    public class QuickToolInfo
    {
        public string Name { get; set; }
        public string Hint { get; set; }
        public SvgImage SvgImage { get; set; }
        public Action ClickAction { get; set; }
    }
}
