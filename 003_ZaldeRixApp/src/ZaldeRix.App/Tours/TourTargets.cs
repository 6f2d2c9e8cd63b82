/*
 * Static helpers that find live WinForms and DevExpress objects by short type name or control
 * name, then turn them into screen rectangles for highlights or into visibility checks. The
 * finders walk a snapshot of Application.OpenForms from last to first and recurse through child
 * controls. The Of* converters return null for missing, disposed, hidden or handle-less objects
 * and finish in EnsureOnScreen, which also rejects empty rectangles and rectangles on no monitor.
 * Nothing is cached, so callers can invoke these on every poll and follow forms as they open,
 * close or move. Host selection excludes ITourWindow forms and forms outside "ZaldeRix."
 * namespaces.
 */
namespace ZaldeRix.App.Tours
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using DevExpress.XtraBars.Navigation;

    // Generic WinForms target/condition vocabulary owned by the application project so Core stays UI-agnostic.
    public static class TourTargets
    {
        /// <summary>
        /// Uses the client area, which excludes the control's own border, mapped to screen
        /// coordinates and then inflated. The handle check comes first because RectangleToScreen
        /// needs a created handle.
        /// </summary>
        public static Rectangle? OfControl(Control control, int padding = 0)
        {
            if (control == null || control.IsDisposed || !control.IsHandleCreated || !control.Visible)
            {
                return null;
            }

            var bounds = control.RectangleToScreen(control.ClientRectangle);
            bounds.Inflate(padding, padding);
            return EnsureOnScreen(bounds);
        }

        /// <summary>
        /// Returns the form's Bounds unchanged, including its frame, with no padding. A minimized
        /// form gives null even though it is visible.
        /// </summary>
        public static Rectangle? OfForm(Form form)
        {
            if (form == null || form.IsDisposed || !form.Visible || form.WindowState == FormWindowState.Minimized)
            {
                return null;
            }

            return EnsureOnScreen(form.Bounds);
        }

        public static Rectangle? OfAccordionElement(AccordionControlElement element, int padding = 0)
        {
            if (element == null)
            {
                return null;
            }

            var accordion = element.AccordionControl;
            // Besides the accordion's own state, the element itself must report IsVisible;
            // otherwise no header row exists to point at.
            if (accordion == null || accordion.IsDisposed || !accordion.IsHandleCreated || !accordion.Visible || !element.IsVisible)
            {
                return null;
            }

            // DevExpress computes header bounds in control-client coordinates, i.e. the exact row in the visible nav rail.
            var viewInfo = accordion.GetViewInfo() as AccordionControlViewInfo;
            var elementInfo = viewInfo?.GetElementInfo(element);
            // Missing view info, missing element info or an empty header rectangle all mean the
            // row is not laid out, so no highlight is produced.
            if (elementInfo == null || elementInfo.HeaderBounds.IsEmpty)
            {
                return null;
            }

            var bounds = accordion.RectangleToScreen(elementInfo.HeaderBounds);
            bounds.Inflate(padding, padding);
            return EnsureOnScreen(bounds);
        }

        public static Rectangle? OfBarItemLink(DevExpress.XtraBars.BarItemLink link, int padding = 0)
        {
            if (link == null)
            {
                return null;
            }

            // ScreenBounds is already in screen coordinates, so it only needs padding. It is empty
            // while the link is not laid out.
            var bounds = link.ScreenBounds;
            if (bounds.IsEmpty)
            {
                return null;
            }

            bounds.Inflate(padding, padding);
            return EnsureOnScreen(bounds);
        }

        public static Form FindOpenForm(string typeName)
        {
            // Walk from the newest window backwards; stale hidden dialogs must not outrank the visible host.
            foreach (var form in Application.OpenForms.Cast<Form>().ToList().AsEnumerable().Reverse())
            {
                // Matches the short type name only, without namespace. Visibility is not checked,
                // so a hidden but undisposed form of that type can be returned.
                if (!form.IsDisposed && form.GetType().Name == typeName)
                {
                    return form;
                }
            }

            return null;
        }

        public static Control FindControl(Form form, string name)
        {
            if (form == null || form.IsDisposed)
            {
                return null;
            }

            // Searches all descendants by Name and returns the first match in Find's order. A
            // match may be hidden; callers such as OfControl filter that out.
            return form.Controls.Find(name, true).FirstOrDefault();
        }

        /// <summary>
        /// Returns the first descendant, from the newest visible host form backwards, whose short
        /// type name matches and which passes IsShown.
        /// </summary>
        public static Control FindDocument(string documentTypeName)
        {
            foreach (var form in Application.OpenForms.Cast<Form>().ToList().AsEnumerable().Reverse())
            {
                if (!IsHostCandidate(form) || !form.Visible)
                {
                    continue;
                }

                var match = FindVisibleControl(form, documentTypeName);
                if (match != null)
                {
                    return match;
                }
            }

            return null;
        }

        public static Control FindDocControl(string documentTypeName, string controlName)
        {
            // Search every candidate because a constructed/starting screen can be active while the loaded MDI document owns the target.
            foreach (var form in Application.OpenForms.Cast<Form>().ToList().AsEnumerable().Reverse())
            {
                if (!IsHostCandidate(form) || !form.Visible)
                {
                    continue;
                }

                // Within each visible host form the search is depth-first; the first shown
                // document that contains a visible control of that name wins.
                var match = FindVisibleDocControl(form, documentTypeName, controlName);
                if (match != null)
                {
                    return match;
                }
            }

            return null;
        }

        public static Control FindFormOrDocControl(string ownerTypeName, string controlName)
        {
            // A direct match on an open form of the owner type wins even if that control is
            // hidden. Only when there is no such form or control are documents hosted inside
            // visible host forms searched.
            return FindControl(FindOpenForm(ownerTypeName), controlName) ?? FindDocControl(ownerTypeName, controlName);
        }

        public static DevExpress.XtraBars.BarItemLink FindBarItemLink(Form form, string itemName)
        {
            if (form == null || form.IsDisposed)
            {
                return null;
            }

            // Only a RibbonControl that is a direct child of the form is considered. The item is
            // looked up by name in the ribbon's bar manager, and a missing ribbon, manager or item
            // gives null.
            var ribbon = form.Controls.OfType<DevExpress.XtraBars.Ribbon.RibbonControl>().FirstOrDefault();
            var item = ribbon?.Manager?.Items[itemName];
            if (item == null)
            {
                return null;
            }

            // An item can have several links; the first one that is visible and already laid out
            // on screen is used.
            return item.Links.Cast<DevExpress.XtraBars.BarItemLink>().FirstOrDefault(link => link.Visible && !link.ScreenBounds.IsEmpty);
        }

        public static bool IsShown(Control control)
        {
            // Used for MDI document identity: a child may have a handle before arrange/layout, so real on-screen shape is mandatory.
            if (control == null || control.IsDisposed || !control.Visible || !control.IsHandleCreated || control.Width <= 0 || control.Height <= 0)
            {
                return false;
            }

            var form = control.FindForm();
            if (form == null || form.IsDisposed)
            {
                return false;
            }

            var bounds = control.RectangleToScreen(control.ClientRectangle);
            // A form with a Parent has its Bounds mapped through that parent into screen
            // coordinates. Example: a 200x50 client area at screen (100,100) has its centre at
            // (200,125), which must lie inside the form's bounds.
            var formBounds = form.Parent != null ? form.Parent.RectangleToScreen(form.Bounds) : form.Bounds;
            return formBounds.Contains(new Point(bounds.Left + (bounds.Width / 2), bounds.Top + (bounds.Height / 2)));
        }

        /// <summary>
        /// Depth-first search over the top-level elements and their children; the first element
        /// whose name matches is returned.
        /// </summary>
        public static AccordionControlElement FindAccordionElement(AccordionControl accordion, string name)
        {
            if (accordion == null || accordion.IsDisposed)
            {
                return null;
            }

            // DevExpress elements are nested regardless of visual parent, so simple recursion handles categories and children.
            foreach (AccordionControlElement element in accordion.Elements)
            {
                var match = FindAccordionElement(element, name);
                if (match != null)
                {
                    return match;
                }
            }

            return null;
        }

        public static Form ActiveHost(Form fallback)
        {
            // Prefer the actually focused window. Traversal handles immediate activation races, but never substitutes the toast.
            var active = Form.ActiveForm;
            if (IsHostCandidate(active))
            {
                return active;
            }

            foreach (var form in Application.OpenForms.Cast<Form>().ToList().AsEnumerable().Reverse())
            {
                // Fallback rules: visible, enabled, with a border (so borderless popups are
                // skipped) and not minimized, taking the form latest in OpenForms first.
                if (IsHostCandidate(form) && form.Visible && form.Enabled && form.FormBorderStyle != FormBorderStyle.None && form.WindowState != FormWindowState.Minimized)
                {
                    return form;
                }
            }

            // Reached when no form qualifies; the caller's fallback is returned as given, which
            // may be null.
            return fallback;
        }

        public static bool IsHostCandidate(Form form)
        {
            if (form == null || form.IsDisposed || form is ITourWindow)
            {
                return false;
            }

            var namespaceName = form.GetType().Namespace;
            // Only forms whose runtime type lives in a namespace starting with "ZaldeRix." count,
            // so forms from other namespaces, and forms with no namespace, are never hosts.
            return namespaceName != null && namespaceName.StartsWith("ZaldeRix.", StringComparison.Ordinal);
        }

        private static Control FindVisibleControl(Control parent, string typeName)
        {
            foreach (Control child in parent.Controls)
            {
                // A child that matches by type but fails IsShown does not end the search; its own
                // children are still searched.
                if (child.GetType().Name == typeName && IsShown(child))
                {
                    return child;
                }

                var nested = FindVisibleControl(child, typeName);
                if (nested != null)
                {
                    return nested;
                }
            }

            return null;
        }

        private static Control FindVisibleDocControl(Control parent, string documentTypeName, string controlName)
        {
            foreach (Control child in parent.Controls)
            {
                if (child.GetType().Name == documentTypeName && IsShown(child))
                {
                    // Inside a shown document, the target only needs to be undisposed and Visible,
                    // not IsShown. If none matches, the search goes on into deeper children and
                    // later siblings.
                    var match = child.Controls.Find(controlName, true).FirstOrDefault(control => !control.IsDisposed && control.Visible);
                    if (match != null)
                    {
                        return match;
                    }
                }

                var nested = FindVisibleDocControl(child, documentTypeName, controlName);
                if (nested != null)
                {
                    return nested;
                }
            }

            return null;
        }

        private static AccordionControlElement FindAccordionElement(AccordionControlElement element, string name)
        {
            // String == compares ordinally, so element names must match exactly, including case.
            if (element.Name == name)
            {
                return element;
            }

            foreach (AccordionControlElement child in element.Elements)
            {
                var match = FindAccordionElement(child, name);
                if (match != null)
                {
                    return match;
                }
            }

            return null;
        }

        private static Rectangle? EnsureOnScreen(Rectangle bounds)
        {
            // During rapid restart/close cycles the target's monitor can disappear; never position a highlight over virtual desktop nowhere.
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return null;
            }

            // Any overlap with any monitor is enough. A rectangle that is partly off-screen is
            // returned unclipped.
            foreach (var screen in Screen.AllScreens)
            {
                if (screen.Bounds.IntersectsWith(bounds))
                {
                    return bounds;
                }
            }

            return null;
        }
    }
}
