using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZaldeRix.App.Forms;
using ZaldeRix.App.Forms.EnhancedTerminal;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Core.Scheduling;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.App.Scheduling
{
    /// <summary>
    /// Runs the scheduled entries that live in the app (Online and Alive; Crypt entries fire through
    /// the system's task scheduler): it polls them, expires those missed by more than their threshold,
    /// and runs the due ones with <see cref="ScheduledPromptEngine"/> over the main window's terminals.
    /// </summary>
    public sealed class AliveSchedulerService : IDisposable, IDwellScheduler
    {
        /// <summary>
        /// A due entry starts up to 15 seconds after its time, so the missed threshold in minutes
        /// always leaves room for at least one poll.
        /// </summary>
        private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(15);

        private readonly MainForm _form;
        private readonly IScheduledPromptRepository _repository = new ScheduledPromptRepository(SqliteConnectionFactory.CreateDefault());
        private readonly ScheduledPromptEngine _engine;
        private readonly Dictionary<Guid, CancellationTokenSource> _running = new Dictionary<Guid, CancellationTokenSource>();
        private readonly System.Windows.Forms.Timer _pollTimer = new System.Windows.Forms.Timer();
        private readonly HashSet<DwellTimer> _timers = new HashSet<DwellTimer>();

        public AliveSchedulerService(MainForm form)
        {
            _form = form;
            _engine = new ScheduledPromptEngine(this);
            _pollTimer.Interval = (int)PollInterval.TotalMilliseconds;
            _pollTimer.Tick += (s, e) => ScanNow();
        }

        /// <summary>The scheduler's state for the status bar; raised on the UI thread.</summary>
        public event EventHandler<string> PollStatusChanged;

        /// <summary>An entry's run ended (completed, failed or cancelled); raised on the UI thread.</summary>
        public event EventHandler<Guid> EntryRunCompleted;

        public void Start()
        {
            _pollTimer.Start();
            ScanNow();
        }

        /// <summary>Looks at the entries now: expires the missed ones and starts the due ones.</summary>
        public void ScanNow()
        {
            DateTime now = DateTime.UtcNow;
            int waiting = 0;
            foreach (ScheduledPrompt entry in _repository.GetAll())
            {
                // IsRunning stops an entry being launched a second time while a run is in flight,
                // because its stored status stays Pending or Scheduled until Finish.
                if (entry.TriggerKind == ScheduledTriggerKind.Crypt || !IsWaiting(entry) || !entry.ScheduledAtUtc.HasValue || IsRunning(entry.Id))
                    continue;
                // Expiry is tested before dueness. For an entry at 10:00 with a 5-minute
                // threshold, a scan between 10:00 and 10:05 launches it and a scan after 10:05
                // expires it.
                if (now > entry.ScheduledAtUtc.Value.AddMinutes(entry.MissedThresholdMinutes))
                    _repository.SetStatus(entry.Id, ScheduledEntryStatus.Expired);
                else if (now >= entry.ScheduledAtUtc.Value)
                    Launch(entry);
                else
                    waiting++;
            }
            int running;
            // Every access to _running goes through this lock, because CancelIfRunning and Dispose
            // may be called off the UI thread.
            lock (_running)
                running = _running.Count;
            PollStatusChanged?.Invoke(this, Localizer2.Translate("AliveSchedulerService.status", "Scheduler: {0} waiting, {1} running (checked {2:t})", waiting, running, DateTime.Now));
        }

        private static bool IsWaiting(ScheduledPrompt entry)
        {
            return entry.Status == ScheduledEntryStatus.Pending || entry.Status == ScheduledEntryStatus.Scheduled;
        }

        /// <summary>Runs an entry now, whatever its time (Run Now).</summary>
        public void RunNow(Guid entryId)
        {
            ScheduledPrompt entry = _repository.GetById(entryId);
            if (entry != null && entry.TriggerKind != ScheduledTriggerKind.Crypt && !IsRunning(entryId))
                Launch(entry);
        }

        /// <summary>Cancels the entry's run, if it is running.</summary>
        public void CancelIfRunning(Guid entryId)
        {
            lock (_running)
            {
                if (_running.TryGetValue(entryId, out CancellationTokenSource cancellation))
                    cancellation.Cancel();
            }
        }

        private bool IsRunning(Guid entryId)
        {
            lock (_running)
                return _running.ContainsKey(entryId);
        }

        private void Launch(ScheduledPrompt entry)
        {
            var cancellation = new CancellationTokenSource();
            // The entry is registered before the task starts, so a scan or RunNow during the run
            // sees it as running and CancelIfRunning can reach it.
            lock (_running)
                _running[entry.Id] = cancellation;
            IReadOnlyList<ScheduledPromptStep> steps = _repository.GetSteps(entry.Id);
            var coordinator = new TerminalCoordinator(_form, entry);
            // The continuation runs whether the task completes, faults or is cancelled. Finish is
            // marshalled to the UI thread and is skipped once the form is disposed.
            Task.Run(() => _engine.RunAsync(entry, steps, coordinator, _repository, cancellation.Token))
                .ContinueWith(run =>
                {
                    if (!_form.IsDisposed)
                        _form.BeginInvoke(new Action(() => Finish(entry, run)));
                });
        }

        /// <summary>Records how the run ended; a cancelled run is closed out rather than left Running, its entry left as whoever cancelled it made it.</summary>
        private void Finish(ScheduledPrompt entry, Task<ScheduledPromptRun> run)
        {
            lock (_running)
            {
                _running[entry.Id].Dispose();
                _running.Remove(entry.Id);
            }
            // A faulted or cancelled task has no Result. Runs it left marked Running are closed as
            // Failed, with the reason appended to their detail.
            ScheduledRunOutcome outcome = ScheduledRunOutcome.Failed;
            if (run.Status == TaskStatus.RanToCompletion)
                outcome = run.Result.Outcome;
            else
            {
                foreach (ScheduledPromptRun open in _repository.GetRuns(entry.Id).Where(r => r.Outcome == ScheduledRunOutcome.Running))
                {
                    open.Outcome = ScheduledRunOutcome.Failed;
                    open.FinishedAtUtc = DateTime.UtcNow;
                    open.Detail = (open.Detail == null ? string.Empty : open.Detail + "\r\n") + (run.IsCanceled ? "cancelled" : run.Exception?.GetBaseException().Message);
                    _repository.UpdateRun(open);
                }
            }

            // A cancelled run or a deleted entry leaves the status alone. A recurring Alive entry
            // rolls forward and returns to Scheduled whatever the outcome.
            if (!run.IsCanceled && _repository.GetById(entry.Id) != null)
            {
                if (entry.RecurrenceKind != RecurrenceKind.None && entry.TriggerKind == ScheduledTriggerKind.Alive && entry.ScheduledAtUtc.HasValue)
                {
                    entry.ScheduledAtUtc = NextOccurrence(entry);
                    entry.Status = ScheduledEntryStatus.Scheduled;
                    _repository.Update(entry, _repository.GetSteps(entry.Id));
                }
                else
                    _repository.SetStatus(entry.Id, outcome == ScheduledRunOutcome.Completed ? ScheduledEntryStatus.Completed : ScheduledEntryStatus.Failed);
            }
            EntryRunCompleted?.Invoke(this, entry.Id);
        }

        /// <summary>The next time, after now, of a daily or weekly entry, at its time of day.</summary>
        private static DateTime NextOccurrence(ScheduledPrompt entry)
        {
            // The date advances in local time so the wall-clock time of day is kept. It moves at
            // least one day, and on to a day after now.
            DateTime next = entry.ScheduledAtUtc.Value.ToLocalTime();
            do
            {
                next = next.AddDays(1);
            }
            // For weekly entries, bit 1 << DayOfWeek picks the day: Sunday is 1 and Saturday is
            // 64. A weekly entry with no days set steps daily.
            while (next <= DateTime.Now || (entry.RecurrenceKind == RecurrenceKind.Weekly && entry.RecurrenceDaysOfWeek != RecurrenceDays.None
                && (entry.RecurrenceDaysOfWeek & (RecurrenceDays)(1 << (int)next.DayOfWeek)) == 0));
            return next.ToUniversalTime();
        }

        /// <summary>
        /// Removes from the system's task scheduler the tasks of one-time Crypt entries that are done
        /// (fired, completed, expired) or whose entry is gone. Never throws.
        /// </summary>
        public void SweepOrphanedOneTimeCryptTasks()
        {
            try
            {
                var gateway = new WindowsTaskSchedulerGateway();
                foreach (ScheduledPrompt entry in _repository.GetAll())
                {
                    if (entry.TriggerKind != ScheduledTriggerKind.Crypt || entry.RecurrenceKind != RecurrenceKind.None)
                        continue;
                    // A one-time task also counts as done once its time is past the missed
                    // threshold, even while the entry still reads Pending or Scheduled.
                    bool done = entry.Status == ScheduledEntryStatus.Completed || entry.Status == ScheduledEntryStatus.Fired || entry.Status == ScheduledEntryStatus.Expired
                        || (entry.ScheduledAtUtc.HasValue && DateTime.UtcNow > entry.ScheduledAtUtc.Value.AddMinutes(entry.MissedThresholdMinutes));
                    if (!done)
                        continue;
                    try
                    {
                        gateway.Delete(entry.Id);
                    }
                    catch (Exception)
                    {
                        // A task that can't be removed now is tried again at the next start.
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>A one-shot timer, kept referenced until it fires or is disposed.</summary>
        IDisposable IDwellScheduler.Schedule(TimeSpan delay, Action callback)
        {
            // The set holds a reference to each timer until it fires or is disposed.
            return new DwellTimer(_timers, delay, callback);
        }

        private sealed class DwellTimer : IDisposable
        {
            private readonly HashSet<DwellTimer> _live;
            private readonly System.Threading.Timer _timer;

            public DwellTimer(HashSet<DwellTimer> live, TimeSpan delay, Action callback)
            {
                _live = live;
                lock (_live)
                    _live.Add(this);
                _timer = new System.Threading.Timer(state =>
                {
                    // The timer is dropped from the set before the callback runs, so it is
                    // released even if the callback throws. The callback runs on a thread-pool
                    // thread.
                    Dispose();
                    callback();
                }, null, delay < TimeSpan.Zero ? TimeSpan.Zero : delay, Timeout.InfiniteTimeSpan);
            }

            public void Dispose()
            {
                lock (_live)
                    _live.Remove(this);
                // With a zero delay the callback can run before _timer is assigned.
                _timer?.Dispose();
            }
        }

        public void Dispose()
        {
            _pollTimer.Dispose();
            // Runs are cancelled but not awaited. Their token sources are disposed in Finish.
            lock (_running)
            {
                foreach (CancellationTokenSource cancellation in _running.Values)
                    cancellation.Cancel();
            }
        }

        /// <summary>
        /// The terminals of one run: the terminal an online entry was scheduled from, and the chain
        /// terminals the run opens (one per project) through the main window, on its UI thread.
        /// </summary>
        private sealed class TerminalCoordinator : ITerminalCoordinator
        {
            private readonly MainForm _form;
            private readonly ScheduledPrompt _entry;
            private readonly Dictionary<Guid, ITerminalHandle> _chainTerminals = new Dictionary<Guid, ITerminalHandle>();

            public TerminalCoordinator(MainForm form, ScheduledPrompt entry)
            {
                _form = form;
                _entry = entry;
            }

            /// <summary>
            /// The handle is returned only while the scheduling terminal's session is still alive,
            /// otherwise null.
            /// </summary>
            public ITerminalHandle PinnedTerminal => OnUiThread(() => _entry.OnlineTerminalSessionId.HasValue
                ? _form.EnhancedTerminalDocuments.FirstOrDefault(d => d.SessionId == _entry.OnlineTerminalSessionId && d.IsSessionAlive)
                : null);

            public ITerminalHandle GetExistingChainTerminal(Guid projectId)
            {
                // A chain terminal whose document has been closed counts as absent, so the caller
                // opens a new one.
                lock (_chainTerminals)
                    return _chainTerminals.TryGetValue(projectId, out ITerminalHandle terminal) && !((EnhancedTerminalDocument)terminal).IsDisposed ? terminal : null;
            }

            public ITerminalHandle OpenChainTerminal(Guid projectId)
            {
                // The project lookup and the window work both run on the UI thread. The result is
                // null when the project no longer exists.
                ITerminalHandle terminal = OnUiThread(() =>
                {
                    Project project = new ProjectRepository(SqliteConnectionFactory.CreateDefault()).GetById(projectId);
                    return project == null ? null : _form.OpenScheduledTerminal(project);
                });
                if (terminal != null)
                {
                    lock (_chainTerminals)
                        _chainTerminals[projectId] = terminal;
                }
                return terminal;
            }

            private T OnUiThread<T>(Func<T> work)
            {
                // Invoke blocks the engine's thread until the UI thread has done the work.
                return _form.InvokeRequired ? (T)_form.Invoke(work) : work();
            }
        }
    }
}
