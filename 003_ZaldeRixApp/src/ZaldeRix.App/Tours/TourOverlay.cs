/*
 * Builds a spotlight over a host form from plain translucent windows. There are dim pieces around
 * the target, outline and glow bars at the spotlight edge, and in info mode a near-invisible
 * shield over the target. Update gets rectangles from TourGeometry, clips the bars to the host
 * bounds and hands each list to Place. Place reuses the windows made in the constructor and hides
 * any that have no rectangle. The lists never grow, so each kind shows at most as many pieces as
 * the constructor made.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Tours;
using TourOverlayWindows;

namespace ZaldeRix.App.Tours;

// The tour's spotlight over the host window: a dim fill around the target and an amber border
// at its edge. Every piece is its own frameless window.
public sealed class TourOverlay : IDisposable
{
    /// <summary>
    /// Space added around the target when TourGeometry computes the spotlight.
    /// </summary>
    public const int Padding = 6;
    private const int OutlineThickness = 2;
    private const int GlowThickness = 3;

    private static readonly Color AccentColor = Color.FromArgb(240, 160, 32);
    private static readonly Color InfoColor = Color.FromArgb(107, 140, 174);

    private readonly List<DimOverlayWindow> dimWindows = new List<DimOverlayWindow>();
    private readonly List<DimOverlayWindow> outlineWindows = new List<DimOverlayWindow>();
    private readonly List<DimOverlayWindow> glowWindows = new List<DimOverlayWindow>();
    private readonly List<DimOverlayWindow> shieldWindows = new List<DimOverlayWindow>();

    /// <summary>
    /// Four windows each for dim, outline and glow, plus one shield. These counts cap how many
    /// rectangles of each kind can show.
    /// </summary>
    public TourOverlay()
    {
        for (int i = 0; i < 4; i++)
        {
            dimWindows.Add(CreateDimWindow());
            outlineWindows.Add(CreateOutlineWindow());
            glowWindows.Add(CreateGlowWindow());
        }
        shieldWindows.Add(CreateShieldWindow());
    }

    public void Update(Form host, Rectangle? target, TourSpotlightMode mode)
    {
        Rectangle hostBounds = host.Bounds;
        // Stays null when there is no target or the spotlight comes back empty; then no outline or
        // glow bars are placed.
        Rectangle? spotlight = null;
        if (target.HasValue)
        {
            Rectangle rect = TourGeometry.SpotlightRect(hostBounds, target.Value, Padding);
            if (!rect.IsEmpty)
            {
                spotlight = rect;
            }
        }

        Place(dimWindows, TourGeometry.DimRects(hostBounds, spotlight), host, CreateDimWindow);
        // An empty list makes Place hide every window of that kind.
        Place(outlineWindows, spotlight.HasValue ? ClipAll(TourGeometry.OutlineBars(spotlight.Value, OutlineThickness, false), hostBounds) : new List<Rectangle>(), host, CreateOutlineWindow);
        Place(glowWindows, spotlight.HasValue ? ClipAll(TourGeometry.OutlineBars(spotlight.Value, GlowThickness, true), hostBounds) : new List<Rectangle>(), host, CreateGlowWindow);

        Color accent = mode == TourSpotlightMode.Info ? InfoColor : AccentColor;
        // Recolouring comes after Place, because Place may have replaced a disposed window with a
        // new one in the default amber.
        Recolor(outlineWindows, accent);
        Recolor(glowWindows, accent);

        List<Rectangle> shields = new List<Rectangle>();
        // Only in info mode: the part of the target inside the host is covered by a window at 1%
        // opacity.
        if (mode == TourSpotlightMode.Info && target.HasValue)
        {
            Rectangle clipped = Rectangle.Intersect(target.Value, hostBounds);
            if (!clipped.IsEmpty)
            {
                shields.Add(clipped);
            }
        }
        Place(shieldWindows, shields, host, CreateShieldWindow);
    }

    public void HideAll()
    {
        HideWindows(dimWindows);
        HideWindows(outlineWindows);
        HideWindows(glowWindows);
        HideWindows(shieldWindows);
    }

    public void Dispose()
    {
        foreach (List<DimOverlayWindow> windows in new[] { dimWindows, outlineWindows, glowWindows, shieldWindows })
        {
            foreach (DimOverlayWindow window in windows)
            {
                window.Dispose();
            }
        }
    }

    private static DimOverlayWindow CreateDimWindow()
    {
        return new DimOverlayWindow(Color.Black, 0.45);
    }

    private static DimOverlayWindow CreateOutlineWindow()
    {
        return new DimOverlayWindow(AccentColor, 1d);
    }

    private static DimOverlayWindow CreateGlowWindow()
    {
        return new DimOverlayWindow(AccentColor, 0.4);
    }

    private static DimOverlayWindow CreateShieldWindow()
    {
        return new DimOverlayWindow(Color.Black, 0.01);
    }

    private static void Recolor(List<DimOverlayWindow> windows, Color color)
    {
        foreach (DimOverlayWindow window in windows)
        {
            if (!window.IsDisposed && window.BackColor != color)
            {
                window.BackColor = color;
            }
        }
    }

    /// <summary>
    /// Pairs window i with rectangle i. With two rectangles and four windows, windows 0 and 1 take
    /// those bounds and windows 2 and 3 are hidden. Rectangles beyond the window count are never
    /// shown.
    /// </summary>
    private static void Place(List<DimOverlayWindow> windows, List<Rectangle> rects, Form owner, Func<DimOverlayWindow> factory)
    {
        for (int i = 0; i < windows.Count; i++)
        {
            // A disposed window is replaced in its slot through the factory, so the list keeps its
            // size.
            if (windows[i].IsDisposed)
            {
                windows[i] = factory();
            }
            DimOverlayWindow window = windows[i];
            if (i >= rects.Count)
            {
                if (window.Visible)
                {
                    window.Hide();
                }
                continue;
            }
            // The window is hidden before its owner changes, so Show(owner) shows it again under
            // the new owner.
            if (window.Owner != owner)
            {
                if (window.Visible)
                {
                    window.Hide();
                }
                window.Owner = owner;
            }
            window.Bounds = rects[i];
            if (!window.Visible)
            {
                window.Show(owner);
            }
            WindowEnabler.EnsureEnabled(window);
        }
    }

    private static List<Rectangle> ClipAll(List<Rectangle> rects, Rectangle bounds)
    {
        List<Rectangle> clipped = new List<Rectangle>();
        foreach (Rectangle rect in rects)
        {
            // Intersect gives an empty rectangle for a part wholly outside bounds, and such parts
            // are dropped.
            Rectangle part = Rectangle.Intersect(rect, bounds);
            if (!part.IsEmpty)
            {
                clipped.Add(part);
            }
        }
        return clipped;
    }

    private static void HideWindows(List<DimOverlayWindow> windows)
    {
        foreach (DimOverlayWindow window in windows)
        {
            // Disposed windows are skipped, since reading Visible or calling Hide on them is not
            // needed.
            if (!window.IsDisposed && window.Visible)
            {
                window.Hide();
            }
        }
    }
}
