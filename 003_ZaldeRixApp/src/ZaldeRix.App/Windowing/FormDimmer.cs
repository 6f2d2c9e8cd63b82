using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZaldeRix.App.Windowing
{
    /// <summary>
    /// Hides every visible application form (by setting its opacity to zero) for the duration
    /// of a using block. On dispose the original opacities are restored and the form that was
    /// active before dimming, or failing that the first restored form, is activated again.
    /// </summary>
    internal sealed class FormDimmer : IDisposable
    {
        /// <summary>
        /// Null when no form was active when dimming began.
        /// </summary>
        private Form _previouslyActiveForm;
        /// <summary>
        /// Holds only the forms this instance changed, with their original opacity, so Dispose
        /// touches nothing else.
        /// </summary>
        private readonly List<KeyValuePair<Form, double>> _dimmedForms =
            new List<KeyValuePair<Form, double>>();

        /// <summary>
        /// Instances come only from BeginDimming.
        /// </summary>
        private FormDimmer()
        {
        }

        /// <summary>
        /// Dims every visible, currently opaque form. Call Dispose once the window has been
        /// displayed and closed.
        /// </summary>
        public static FormDimmer BeginDimming()
        {
            FormDimmer dimmer = new FormDimmer { _previouslyActiveForm = Form.ActiveForm };
            // Snapshot first so changing opacities does not disturb the enumeration.
            List<Form> openForms = Application.OpenForms.Cast<Form>().ToList();
            foreach (Form form in openForms)
            {
                // Disposed, hidden and already transparent forms are left alone and not recorded.
                if (form.IsDisposed || !form.Visible || form.Opacity <= 0)
                {
                    continue;
                }
                dimmer._dimmedForms.Add(new KeyValuePair<Form, double>(form, form.Opacity));
                form.Opacity = 0;
            }
            return dimmer;
        }

        public void Dispose()
        {
            foreach (KeyValuePair<Form, double> entry in _dimmedForms)
            {
                // Forms closed while dimmed are skipped.
                if (!entry.Key.IsDisposed)
                {
                    entry.Key.Opacity = entry.Value;
                }
            }

            // Activate the form that was active when dimming started, or failing that the
            // first restored form that is still alive.
            Form toFront = _previouslyActiveForm != null && !_previouslyActiveForm.IsDisposed
                ? _previouslyActiveForm
                : _dimmedForms.Select(entry => entry.Key).FirstOrDefault(form => !form.IsDisposed);
            // After clearing, a second Dispose restores nothing, finds no form to activate and
            // returns.
            _dimmedForms.Clear();
            _previouslyActiveForm = null;
            if (toFront == null)
            {
                return;
            }
            toFront.Activate();
        }
    }
}
