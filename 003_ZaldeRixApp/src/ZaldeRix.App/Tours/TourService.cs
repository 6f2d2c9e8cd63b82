/*
 * Runs guided tours over WinForms windows by turning the runner's state into visible windows.
 * Start looks a tour up in the catalog, picks a host form, installs a global Esc filter and starts
 * the runner. Each runner state change either shows a modal start notice, tears the UI down, or
 * starts the refresh timer and renders. Every timer tick re-resolves the host, ticks the runner
 * and re-renders, so the spotlight overlay, callout guard and popover follow the host as it moves.
 * Popover buttons and Esc feed back into the runner, and exceptions are logged to a temp file and
 * end the tour.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Tours;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Localization;
using TourOverlayWindows;

namespace ZaldeRix.App.Tours
{
    /// <summary>
    /// Owns the guided-tour runtime for one main form: a <see cref="TourRunner"/> plus the
    /// overlay, popover, callout window and Esc filter. It holds no domain decisions — those
    /// live in <see cref="TourRunner"/> and the core classes — only WinForms plumbing.
    ///
    /// Must run on the UI thread that owns the host form.
    /// </summary>
    public sealed class TourService : IDisposable
    {
        /// <summary>
        /// Holds all tour state. This class only reacts to its StateChanged and Completed events
        /// and forwards user input to it.
        /// </summary>
        private readonly TourRunner _runner = new TourRunner();
        private readonly TourCatalog _catalog;
        private readonly Form _mainForm;
        private readonly System.Action<string> _recordCompleted;

        /// <summary>
        /// This is a WinForms timer, so ticks run on the UI thread and Render can touch the forms
        /// directly.
        /// </summary>
        private readonly Timer _timer = new Timer();
        /// <summary>
        /// Not readonly because AttachHost replaces the overlay and the guard when their host form
        /// has been disposed.
        /// </summary>
        private TourOverlay _overlay = new TourOverlay();
        /// <summary>
        /// Created lazily by EnsurePopover. It is set back to null when AttachHost rebuilds the
        /// windows.
        /// </summary>
        private TourPopover _popover;
        private CalloutHintWindow _guard = new CalloutHintWindow();

        /// <summary>
        /// Window moves are tracked by polling, so the overlay can trail a dragged window by up to
        /// one interval.
        /// </summary>
        private const int TimerIntervalMs = 300;        // refresh to follow window moves
        /// <summary>
        /// This value, PopoverMargin and PopoverArrowReserve are passed unchanged to
        /// TourGeometry.PlacePopover on every render.
        /// </summary>
        private const int PopoverGap = 14;
        private const int PopoverMargin = 8;
        private const int PopoverArrowReserve = 20;

        /// <summary>
        /// Re-resolved on every tick, so it can move to a different form in the middle of a tour.
        /// </summary>
        private Form _host;                             // host form we observe
        /// <summary>
        /// Differs from _host only until the next AttachHost call. It is compared only to detect
        /// disposal.
        /// </summary>
        private Form _attachedHost;                     // host the overlay windows were built for
        /// <summary>
        /// Setting this to null forces the next Render to call Present again, even if the step has
        /// not changed.
        /// </summary>
        private string _lastRendered;                   // repaint guard key

        // Global Esc while a tour is active, so the tour can be left even if focus is
        // outside the cards.
        private EscapeKeyFilter _escFilter;

        /// <summary>
        /// Written only through LogLine, which swallows I/O failures.
        /// </summary>
        private static readonly string TourLogPath = Path.Combine(Path.GetTempPath(), "CidToolbox-TourIssue.log");

        /// <summary>The catalog this service starts tours from.</summary>
        public TourCatalog Catalog { get { return _catalog; } }

        /// <summary>True while a tour is running.</summary>
        public bool IsRunning { get { return _runner.IsActive; } }

        /// <summary>
        /// Only wires events here. The timer stays stopped until the runner reports a state handled
        /// by the default branch. recordCompleted may be null.
        /// </summary>
        public TourService(TourCatalog catalog, Form mainForm, System.Action<string> recordCompleted)
        {
            _catalog = catalog;
            _mainForm = mainForm;
            _recordCompleted = recordCompleted;

            _timer.Interval = TimerIntervalMs;
            _timer.Tick += OnTimerTick;

            _runner.StateChanged += OnRunnerStateChanged;
            _runner.Completed += OnCompleted;
        }

        /// <summary>Periodic refresh: follow window moves.</summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            try {
                // Resolved before the runner ticks, so the runner and Render both see the form
                // that is currently visible.
                _host = ResolveHost();
                _runner.Tick();
                if (_runner.IsActive) Render();
            }
            catch (Exception ex) {
                // A failing tick is logged and the tour is exited through Stop, so the exception
                // never escapes the timer.
                LogError("Tour timer tick", ex);
                Stop();
            }
        }

        /// <summary>Runner state -> overlay/popover.</summary>
        private void OnRunnerStateChanged(object sender, EventArgs e)
        {
            try {
                switch (_runner.State) {
                    case TourState.AwaitingStartNotice:
                        ShowStartNotice();
                        break;
                    case TourState.Completed:
                    case TourState.Exited:
                        TeardownUi();
                        break;
                    default:
                        // Any state other than the start notice, Completed or Exited starts the
                        // timer if it is stopped and renders at once instead of waiting for the
                        // next tick.
                        if (!_timer.Enabled) _timer.Start();
                        Render();
                        break;
                }
            }
            catch (Exception ex) {
                LogError("Tour state " + _runner.State + " failed", ex);
                // The UI is removed first, so a second failure inside Exit cannot leave windows
                // showing.
                TeardownUi();
                _runner.Exit();
            }
        }

        /// <summary>Hand the completed tour id to the host.</summary>
        private void OnCompleted(object sender, string issueDraft)
        {
            // A null callback is allowed and the string from the Completed event is then dropped.
            if (_recordCompleted != null) _recordCompleted(issueDraft);
        }

        /// <summary>Starts a bound tour; returns false if unknown or already running.</summary>
        public bool Start(string tourId)
        {
            // Only one tour runs at a time. A second Start returns false and changes nothing.
            if (IsRunning) return false;

            BoundTour tour = _catalog.Find(tourId);
            if (tour == null) return false;

            _host = ResolveHost();
            // Falls back to the main form, so the overlay windows always have a host to attach to.
            AttachHost(_host ?? _mainForm);
            // Cleared so the first render of this tour presents the content, even if its key
            // matches the last key of the previous tour.
            _lastRendered = null;

            // Esc exit: observe WM_KEYDOWN at the message-loop level, regardless of focus.
            // Installed while a tour runs and removed in TeardownUi.
            if (_escFilter == null)
            {
                _escFilter = new EscapeKeyFilter(OnEscapePressed);
                Application.AddMessageFilter(_escFilter);
            }
            _runner.Start(tour);

            LogLine("Tour start: " + tourId +
                " host=" + (_host == null ? "<null>" : _host.GetType().Name + " " + _host.Bounds.ToString()) +
                " state=" + _runner.State + " target=" + (_runner.View.Target.HasValue ? _runner.View.Target.Value.ToString() : "<null>") +
                " key=" + _runner.View.TitleKey);
            return true;
        }

        /// <summary>Exit cleanly from anywhere.</summary>
        public void Stop()
        {
            // UI teardown is left to the Completed/Exited case in OnRunnerStateChanged.
            _runner.Exit();
        }

        /// <summary>Detaches everything this service owns.</summary>
        public void Dispose()
        {
            // Stops the timer and removes the Esc filter before any window is disposed. The
            // popover may never have been created.
            TeardownUi();
            _timer.Dispose();
            _overlay.Dispose();
            _guard.Dispose();
            if (_popover != null) _popover.Dispose();
        }

        /// <summary>The host the runner owns: prefer the visible tour-owned form, else the
        /// last host if still visible, else the main form.</summary>
        private Form ResolveHost()
        {
            // TourTargets.ActiveHost already prefers a visible tour-owned form.
            Form visible = TourTargets.ActiveHost(null);
            // Example: with no visible tour-owned form, a still-visible earlier host is kept. If
            // that host was hidden or disposed, the main form is used.
            if (visible != null) return visible;
            if (_host != null && !_host.IsDisposed && _host.Visible) return _host;
            return _mainForm;
        }

        /// <summary>Show the start confirmation step.</summary>
        private void ShowStartNotice()
        {
            TourView view = _runner.View;
            string title = Localizer2.Get(view.TitleKey, view.Title);
            string body = Localizer2.Get(view.BodyKey, view.Body);
            // Modal: the call blocks until the user answers, and the timer is not yet running for
            // this tour.
            DialogResult dr = XtraMessageBox.Show(_host ?? _mainForm, body, title,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            // Only OK continues. Cancel or closing the box exits the tour.
            if (dr == DialogResult.OK) _runner.AcceptStartNotice();
            else _runner.Exit();
        }

        private void Render()
        {
            Form host = _host ?? _mainForm;
            // Nothing is drawn for a disposed host. The next tick tries again with a freshly
            // resolved host.
            if (host == null || host.IsDisposed) return;
            AttachHost(host);

            TourView view = _runner.View;
            // The mode is computed from the view and the current host bounds, so it can change
            // when the host is resized.
            TourSpotlightMode mode = TourSpotlightModes.For(view, host.Bounds);

            // Repaint only when the rendered fingerprint changed.
            _overlay.Update(host, view.Target, mode);
            EnsurePopover();

            // The target rectangle is not part of the key, so moving the host only repositions the
            // windows. The five button flags are joined without separators in a fixed order, for
            // example "TrueFalseTrueTrueFalse".
            string key = view.State + "|" + view.TitleKey + "|" + view.BodyKey + "|" + view.StepNumber + "|"
                       + view.ShowNext + view.ShowBack + view.ShowSkip + view.ShowExit + view.IsLastStep + "|" + mode;
            if (key != _lastRendered)
            {
                _popover.Present(BuildPopoverContent(view, mode));
                _lastRendered = key;
            }

            Rectangle hostBounds = host.Bounds;
            Rectangle? popoverArea = null;
            if (view.Target.HasValue)
            {
                // The spotlight is padded by 6 pixels. An empty result counts as having no target.
                Rectangle spot = TourGeometry.SpotlightRect(hostBounds, view.Target.Value, 6);
                if (!spot.IsEmpty) popoverArea = spot;
            }
            // The guard is shown only when there is a target area and the mode is not None. Modal
            // mode is passed to it as a flag.
            if (popoverArea.HasValue && mode != TourSpotlightMode.None)
                _guard.ShowAt(host, popoverArea.Value, mode == TourSpotlightMode.Modal);
            else
                _guard.HideOverlay();

            // Placement is recalculated on every render from the host bounds, the spotlight area,
            // the current card size and the working area of the host's screen.
            PopoverPlacement place = TourGeometry.PlacePopover(
                hostBounds, popoverArea, _popover.CardSize, PopoverGap, PopoverMargin, PopoverArrowReserve,
                Screen.FromRectangle(hostBounds).WorkingArea);
            if (!ReferenceEquals(_popover.Owner, host))
            {
                // The popover is hidden before it is given a new owner. Show(host) below then
                // reopens it under the new form.
                if (_popover.Visible) _popover.Hide();
                _popover.Owner = host;
            }
            _popover.PlaceAt(place.Bounds, place.Side, place.ArrowOffset);
            if (!_popover.Visible) _popover.Show(host);
            // Re-enables the popover's native window on every render when it is found disabled.
            WindowEnabler.EnsureEnabled(_popover);
            if (Form.ActiveForm != null) _popover.RaiseToTop();
        }

        /// <summary>Rebuilds the overlay windows when the host they were built for has been
        /// disposed, then remembers the current host.</summary>
        private void AttachHost(Form host)
        {
            // Rebuilds only when the previous host was disposed. Moving to another live host just
            // records the new host below.
            if (_attachedHost != null && _attachedHost.IsDisposed)
            {
                DisposeQuietly(_overlay);
                _overlay = new TourOverlay();
                DisposeQuietly(_guard);
                _guard = new CalloutHintWindow();
                if (_popover != null)
                {
                    DisposeQuietly(_popover);
                    _popover = null;
                }
                // The windows are new, so the next render must present content again.
                _lastRendered = null;
            }
            _attachedHost = host;
        }

        private static void DisposeQuietly(IDisposable item)
        {
            try {
                item.Dispose();
            }
            catch (Exception ex) {
                // Dispose errors are logged, not rethrown, so AttachHost can go on to create
                // replacement windows.
                LogError(StringTable.GetString339(), ex);
            }
        }

        private void EnsurePopover()
        {
            // An existing popover is reused. A disposed one is replaced.
            if (_popover != null && !_popover.IsDisposed) return;

            _popover = new TourPopover();
            _popover.NextClicked += OnNextClicked;
            _popover.BackClicked += OnBackClicked;
            _popover.SkipClicked += OnSkipClicked;
            _popover.ExitClicked += OnExitClicked;
            // Links go through OpenLink, which accepts only absolute http and https URLs.
            _popover.LinkClicked += (s, url) => OpenLink(url);
            // A new popover starts blank and needs Present on the next render.
            _lastRendered = null;
        }

        private static TourPopoverContent BuildPopoverContent(TourView view, TourSpotlightMode mode)
        {
            TourPopoverContent content = new TourPopoverContent
            {
                StepNumber = view.StepNumber,
                StepCount = view.StepCount,
                ShowBack = view.ShowBack,
                ShowNext = view.ShowNext,
                ShowSkip = view.ShowSkip,
                ShowExit = view.ShowExit,
                Mode = mode
            };
            // In FaultPause the step text is replaced with fixed strings and Next is forced
            // visible with its own label. OnNextClicked turns that click into Retry.
            if (view.State == TourState.FaultPause)
            {
                content.Title = Localizer2.Get(StringTable.GetString340(), StringTable.GetString341());
                content.Body = Localizer2.Get(StringTable.GetString342(), StringTable.GetString343());
                content.ShowNext = true;
                content.NextText = Localizer2.Get(StringTable.GetString344(), StringTable.GetString345());
                return content;
            }
            content.Title = Localizer2.Get(view.TitleKey, view.Title);
            content.Body = Localizer2.Get(view.BodyKey, view.Body);
            // Only the last step of a ShowingStep view gets a different Next label. Otherwise
            // NextText stays null.
            if (view.State == TourState.ShowingStep && view.IsLastStep && view.ShowNext)
                content.NextText = Localizer2.Get(StringTable.GetString346(), StringTable.GetString347());
            return content;
        }

        /// <summary>Opens http/https links from the popover in the default browser.</summary>
        private static void OpenLink(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return;
            try {
                // Failures to launch the browser are swallowed.
                Process.Start(uri.AbsoluteUri);
            }
            catch (Exception) {
            }
        }

        /// <summary>Best-effort append to the tour log file.</summary>
        private static void LogLine(string message)
        {
            try {
                // Any I/O failure is swallowed, so logging can never break a running tour.
                File.AppendAllText(TourLogPath,
                    DateTime.Now.ToString(StringTable.GetString24()) + " " + message + Environment.NewLine);
            }
            catch (Exception) {
            }
        }

        private static void LogError(string message, Exception ex)
        {
            // A null exception is allowed and adds nothing after the message.
            LogLine(StringTable.GetString348() + message + StringTable.GetString162() + (ex == null ? null : ex.ToString()));
        }

        private void TeardownUi()
        {
            // Hides windows but does not dispose them, so the next Start reuses them. Calling it
            // twice does no harm, which Dispose relies on.
            _timer.Stop();
            _overlay.HideAll();
            _guard.HideOverlay();
            if (_popover != null && !_popover.IsDisposed && _popover.Visible) _popover.Hide();
            if (_escFilter != null)
            {
                // Cleared after removal so the next Start installs a fresh filter.
                Application.RemoveMessageFilter(_escFilter);
                _escFilter = null;
            }
        }

        private void OnEscapePressed()
        {
            _runner.Exit();
        }

        private void OnNextClicked(object sender, EventArgs e)
        {
            // Next has two roles: in FaultPause it retries the failed step instead of advancing.
            if (_runner.State == TourState.FaultPause)
            {
                _runner.Retry();
                return;
            }
            _runner.Next();
        }

        private void OnBackClicked(object sender, EventArgs e)
        {
            _runner.Back();
        }

        private void OnSkipClicked(object sender, EventArgs e)
        {
            _runner.SkipStep();
        }

        private void OnExitClicked(object sender, EventArgs e)
        {
            _runner.Exit();
        }
    }
}
