using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Core.Terminal;

namespace ZaldeRix.Core.Scheduling
{
    /// <summary>
    /// Executes a scheduled prompt-chain: given a fired entry and its resolved steps, it acquires the
    /// needed Claude terminal(s), walks the chain in order — optionally gating each later step on the
    /// previous terminal holding a status for a dwell time — sends each prompt, waits for that session
    /// to finish, and records a ScheduledPromptRun (with a ScheduledPromptStepRun per step). All waiting
    /// is driven by terminal status events and timers from <see cref="IDwellScheduler"/>.
    /// </summary>
    public sealed class ScheduledPromptEngine
    {
        private readonly IDwellScheduler dwellScheduler;

        // Sent to a session blocked on an interactive question when the entry has auto-answer on.
        private const string AutoAnswerPrompt = "please continue, use your recommended action, if none recommended use the first option suggested";

        public ScheduledPromptEngine(IDwellScheduler dwellScheduler)
        {
            this.dwellScheduler = dwellScheduler;
        }

        /// <summary>
        /// Runs one fired entry's whole chain. Inserts the run row up front, steps through each of
        /// <paramref name="steps"/> in order, updating run + step rows, and sets the entry's status to
        /// <see cref="ScheduledEntryStatus.Fired"/> once a non-crypt run has begun. Returns the run row
        /// (terminal by the time this returns).
        /// </summary>
        public async Task<ScheduledPromptRun> RunAsync(ScheduledPrompt entry, IReadOnlyList<ScheduledPromptStep> steps, ITerminalCoordinator coordinator, IScheduledPromptRepository repository, CancellationToken ct)
        {
            ScheduledPromptRun run = new ScheduledPromptRun();

            run.Id = Guid.NewGuid();
            run.ScheduledPromptId = entry.Id;
            run.StartedAtUtc = DateTime.UtcNow;
            run.Outcome = ScheduledRunOutcome.Running;

            // The row is inserted before anything else because every Append and failure path calls
            // UpdateRun and needs an existing row.
            repository.InsertRun(run);

            // Crypt entries never get their status set to Fired. For all other entries it is set
            // before any step runs, so the status stays Fired even when the run later fails.
            if (entry.TriggerKind != ScheduledTriggerKind.Crypt)
            {
                repository.SetStatus(entry.Id, ScheduledEntryStatus.Fired);
            }

            try
            {
                ITerminalHandle terminalHandle = null;
                int i = 0;

                while (i < steps.Count)
                {
                    ScheduledPromptStep stepDef = steps[i];
                    // If the caller cancels ct, both catch filters skip it and the exception
                    // leaves RunAsync. The run row then keeps whatever outcome was last written,
                    // usually Running.
                    ct.ThrowIfCancellationRequested();

                    // Gate on the previous step's terminal holding the step's status for its dwell.
                    if (i > 0 && stepDef.GateStatus.HasValue && stepDef.GateDwellSeconds.HasValue)
                    {
                        Append(run, repository, $"step {i}: waiting on gate ({stepDef.GateStatus}, dwell {stepDef.GateDwellSeconds}s)");
                        // The gate watches terminalHandle from the previous step, so it has to run
                        // before AcquireTerminal replaces it. Step 0 is never gated.
                        await WaitForGateAsync(terminalHandle, stepDef.GateStatus.Value, stepDef.GateDwellSeconds.Value, entry, run, repository, ct).ConfigureAwait(false);
                        Append(run, repository, $"step {i}: gate satisfied");
                    }

                    terminalHandle = AcquireTerminal(stepDef, coordinator, out bool newChainTerminal);
                    Append(run, repository, $"step {i}: acquired terminal (new chain terminal: {newChainTerminal})");

                    ScheduledPromptStepRun stepRun = new ScheduledPromptStepRun();

                    stepRun.Id = Guid.NewGuid();
                    stepRun.RunId = run.Id;
                    stepRun.StepId = stepDef.Id;
                    stepRun.Status = ScheduledStepStatus.Pending;

                    // The run's Detail is overwritten with this reason, which drops the log that
                    // Append built up.
                    if (terminalHandle == null)
                    {
                        stepRun.Status = ScheduledStepStatus.Failed;
                        stepRun.Detail = "terminal was not available";
                        repository.InsertStepRun(stepRun);
                        run.Outcome = ScheduledRunOutcome.Failed;
                        run.FinishedAtUtc = DateTime.UtcNow;
                        run.Detail = stepRun.Detail;
                        repository.UpdateRun(run);
                        return run;
                    }

                    // Only a freshly opened chain terminal gets the startup wait. Reused and
                    // pinned terminals are sent to at once.
                    if (newChainTerminal)
                    {
                        Append(run, repository, $"step {i}: new chain terminal, waiting {NewTerminalStartupDelay.TotalSeconds:F0}s for it to start");
                        await DelayAsync(NewTerminalStartupDelay, ct).ConfigureAwait(false);
                        Append(run, repository, $"step {i}: startup wait over, proceeding");
                    }

                    // The step row is inserted as Sent before the prompt goes out, because
                    // AwaitStepResultAsync only updates it.
                    stepRun.Status = ScheduledStepStatus.Sent;
                    stepRun.WhenSent = DateTime.UtcNow;
                    repository.InsertStepRun(stepRun);
                    terminalHandle.Send(stepDef.PromptText);
                    Append(run, repository, $"step {i}: sent, now awaiting result");
                    // Error and stuck handling end this wait by cancelling its task. That surfaces
                    // here as an OperationCanceledException while ct is not cancelled, and the
                    // first catch returns the run as those handlers left it.
                    await AwaitStepResultAsync(terminalHandle, entry, run, stepRun, repository, ct).ConfigureAwait(false);
                    Append(run, repository, $"step {i}: done");
                    i++;
                }
            }
            catch (OperationCanceledException) when (!ct.IsCancellationRequested)
            {
                // The step already recorded its outcome (error or stuck handling).
                return run;
            }
            catch (Exception ex) when (!(ex is OperationCanceledException))
            {
                // Other exceptions replace the accumulated Detail log with the innermost
                // exception's message.
                run.Outcome = ScheduledRunOutcome.Failed;
                run.FinishedAtUtc = DateTime.UtcNow;
                run.Detail = ex.GetBaseException().Message;
                repository.UpdateRun(run);
                return run;
            }

            // An empty step list gets here without sending anything and is recorded as Completed.
            run.Outcome = ScheduledRunOutcome.Completed;
            run.FinishedAtUtc = DateTime.UtcNow;
            repository.UpdateRun(run);
            return run;
        }

        // Picks the terminal a step should send to: the pinned terminal for a step without a project,
        // otherwise that project's existing chain terminal — or a new chain terminal when none
        // is open (newChainTerminal = true in that case). Null is recorded by the caller as a failed step.
        private static ITerminalHandle AcquireTerminal(ScheduledPromptStep step, ITerminalCoordinator coordinator, out bool newChainTerminal)
        {
            newChainTerminal = false;

            if (!step.ProjectId.HasValue)
            {
                return coordinator.PinnedTerminal;
            }

            ITerminalHandle terminalHandle = coordinator.GetExistingChainTerminal(step.ProjectId.Value);

            if (terminalHandle != null)
            {
                return terminalHandle;
            }

            newChainTerminal = true;
            return coordinator.OpenChainTerminal(step.ProjectId.Value);
        }

        // Appends a timestamped line to the run's detail log and saves the run.
        private static void Append(ScheduledPromptRun run, IScheduledPromptRepository repository, string line)
        {
            string timestamp = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff UTC");
            // Each line is written as "[yyyy-MM-dd HH:mm:ss.fff UTC] text", separated by CRLF. The
            // whole run row is saved on every call.
            run.Detail = string.IsNullOrEmpty(run.Detail) ? ($"[{timestamp}] {line}") : (run.Detail + "\r\n[" + timestamp + "] " + line);
            repository.UpdateRun(run);
        }

        // Completes after d has passed on the dwell scheduler, or cancels with ct.
        private Task DelayAsync(TimeSpan d, CancellationToken ct)
        {
            TaskCompletionSource<bool> src = new TaskCompletionSource<bool>();
            // The timer handle is not kept, so cancelling ct does not stop the timer. Its later
            // TrySetResult is a no-op on an already cancelled task.
            this.dwellScheduler.Schedule(d, new Action(() => src.TrySetResult(true)));
            // If ct is already cancelled, Register runs the callback at once and the returned task
            // is cancelled immediately.
            ct.Register(new Action(() => src.TrySetCanceled()));
            return src.Task;
        }

        // Waits until the terminal holds targetStatus for dwellSeconds (time already spent in that
        // status counts). Leaving the status resets the dwell timer and, when enabled, arms the stuck
        // watchdog. Error fails the run; WaitingForUser is answered automatically when the entry allows.
        private Task WaitForGateAsync(ITerminalHandle terminal, TerminalStatus targetStatus, int dwellSeconds, ScheduledPrompt entry, ScheduledPromptRun run, IScheduledPromptRepository repository, CancellationToken ct)
        {
            TaskCompletionSource<bool> src = new TaskCompletionSource<bool>();
            IDisposable dwellTimer = null;
            IDisposable stuckWatchdog = null;
            bool nudged = false;
            EventHandler<TerminalStatus> onStatusChanged = null;

            // Both the stuck handler and cancellation end the gate this way. The cancelled task
            // reaches RunAsync as an OperationCanceledException.
            Action leaveAloneAction = () =>
            {
                terminal.StatusChanged -= onStatusChanged;
                dwellTimer?.Dispose();
                src.TrySetCanceled();
            };

            onStatusChanged = (sender, status) =>
            {
                // Error fails the whole run even when Error is not the gate status. Detail becomes
                // the terminal's last reply.
                if (status == TerminalStatus.Error)
                {
                    dwellTimer?.Dispose();
                    stuckWatchdog?.Dispose();
                    terminal.StatusChanged -= onStatusChanged;
                    Append(run, repository, "gate: terminal reached Error, failing run");
                    run.Outcome = ScheduledRunOutcome.Failed;
                    run.FinishedAtUtc = DateTime.UtcNow;
                    run.Detail = terminal.LastReplyText ?? "the gated terminal reached an error.";
                    repository.UpdateRun(run);
                    src.TrySetCanceled();
                    return;
                }

                if (status == targetStatus)
                {
                    dwellTimer?.Dispose();
                    // Time already spent in the status counts toward the dwell. With a 60s dwell,
                    // 45s already held leaves a 15s timer, and 90s held gives a zero timer.
                    TimeSpan elapsed = DateTime.UtcNow - terminal.CurrentStatusSince;
                    TimeSpan remaining = TimeSpan.FromSeconds(dwellSeconds) - elapsed;

                    if (remaining < TimeSpan.Zero)
                    {
                        remaining = TimeSpan.Zero;
                    }

                    Append(run, repository, $"gate: {status} reached, held {elapsed.TotalSeconds:F0}s, {remaining.TotalSeconds:F0}s of dwell left");
                    // Each new entry into the target status replaces any pending timer, so only
                    // the latest one can complete the gate.
                    dwellTimer = this.dwellScheduler.Schedule(remaining, new Action(() =>
                    {
                        Append(run, repository, $"gate: {status} held for the dwell");
                        terminal.StatusChanged -= onStatusChanged;
                        stuckWatchdog?.Dispose();
                        src.TrySetResult(true);
                    }));
                    // Reaching the target clears the watchdog, so it is re-armed the next time the
                    // status leaves the target.
                    stuckWatchdog?.Dispose();
                    stuckWatchdog = null;
                }
                else
                {
                    // The reset is only logged when a dwell was actually counting.
                    if (dwellTimer != null)
                    {
                        Append(run, repository, $"gate: left {targetStatus} (now {status}), dwell reset");
                    }

                    dwellTimer?.Dispose();
                    dwellTimer = null;

                    // Only one watchdog runs per stretch away from the target. Further non-target
                    // statuses do not restart it, so the threshold counts from the first
                    // departure.
                    if (entry.StuckEnabled && stuckWatchdog == null)
                    {
                        nudged = false;
                        stuckWatchdog = this.dwellScheduler.Schedule(TimeSpan.FromMinutes(entry.StuckThresholdMinutes), new Action(() => HandleStuck(entry, terminal, run, repository, ref nudged, leaveAloneAction)));
                    }
                }

                // This check runs on every event, after the dwell handling, so a WaitingForUser
                // target status still gets answered.
                if (status == TerminalStatus.WaitingForUser && entry.AutoAnswerEnabled)
                {
                    terminal.Send(AutoAnswerPrompt);
                }
            };

            terminal.StatusChanged += onStatusChanged;
            Append(run, repository, $"gate: armed, terminal currently {terminal.CurrentStatus}");
            // The handler is invoked once with the current status so the gate reacts to the
            // present state without waiting for a change. It is subscribed first so no change in
            // between is missed.
            onStatusChanged(terminal, terminal.CurrentStatus);
            // On cancellation the run row is not updated. Only the timers and the subscription are
            // released.
            ct.Register(new Action(() =>
            {
                stuckWatchdog?.Dispose();
                leaveAloneAction();
            }));
            return src.Task;
        }

        // Walks one step from "just sent" to resolved. The first Working marks the step as Working;
        // an Idle after Working completes it (after a short settle delay), an Error fails it (also after
        // the settle delay). BackgroundActive and WaitingForUser arm the stuck watchdog, and
        // WaitingForUser is answered automatically when the entry allows.
        private Task AwaitStepResultAsync(ITerminalHandle terminal, ScheduledPrompt entry, ScheduledPromptRun run, ScheduledPromptStepRun stepRun, IScheduledPromptRepository repository, CancellationToken ct)
        {
            TaskCompletionSource<bool> src = new TaskCompletionSource<bool>();
            // An Idle that arrives before any Working is ignored, so an Idle still showing from
            // before the prompt cannot complete the step.
            bool inWorkingPhase = false;
            IDisposable stuckWatchdog = null;
            IDisposable settleTimer = null;
            bool nudged = false;
            EventHandler<TerminalStatus> onStatusChanged = null;

            Action completeStep = () =>
            {
                terminal.StatusChanged -= onStatusChanged;
                stepRun.Status = ScheduledStepStatus.Completed;
                stepRun.WhenCompleted = DateTime.UtcNow;
                stepRun.LastReplyText = terminal.LastReplyText;
                repository.UpdateStepRun(stepRun);
                src.TrySetResult(true);
            };

            Action failStep = () =>
            {
                terminal.StatusChanged -= onStatusChanged;
                stepRun.Status = ScheduledStepStatus.Failed;
                stepRun.WhenCompleted = DateTime.UtcNow;
                stepRun.LastReplyText = terminal.LastReplyText;
                repository.UpdateStepRun(stepRun);
                run.Outcome = ScheduledRunOutcome.Failed;
                run.FinishedAtUtc = DateTime.UtcNow;
                run.Detail = (stepRun.LastReplyText ?? "the terminal reached an error at this step.");
                repository.UpdateRun(run);
                src.TrySetCanceled();
            };

            // The step is marked Stuck here. HandleStuck has already set the run to TimedOut.
            Action leaveAloneAction = () =>
            {
                terminal.StatusChanged -= onStatusChanged;
                settleTimer?.Dispose();
                stepRun.Status = ScheduledStepStatus.Stuck;
                repository.UpdateStepRun(stepRun);
                src.TrySetCanceled();
            };

            Action armStuckWatchdog = () =>
            {
                // At most one watchdog is active. It is only re-armed after Working, Idle or Error
                // has cleared it.
                if (!entry.StuckEnabled || stuckWatchdog != null)
                {
                    return;
                }

                nudged = false;
                stuckWatchdog = this.dwellScheduler.Schedule(TimeSpan.FromMinutes(entry.StuckThresholdMinutes), new Action(() => HandleStuck(entry, terminal, run, repository, ref nudged, leaveAloneAction)));
            };

            onStatusChanged = (sender, status) =>
            {
                switch (status)
                {
                    case TerminalStatus.Working:
                        // Working also cancels a pending settle. For example, a terminal that goes
                        // Idle and then Working 2s later does not complete the step, because the
                        // 4s settle is dropped.
                        stuckWatchdog?.Dispose();
                        stuckWatchdog = null;
                        settleTimer?.Dispose();
                        settleTimer = null;

                        if (!inWorkingPhase)
                        {
                            inWorkingPhase = true;
                            stepRun.Status = ScheduledStepStatus.Working;
                            stepRun.WhenWorking = DateTime.UtcNow;
                            repository.UpdateStepRun(stepRun);
                        }

                        break;
                    case TerminalStatus.Idle:
                        stuckWatchdog?.Dispose();
                        stuckWatchdog = null;

                        // When Idle arrives before any Working, an Error settle already pending is
                        // left running.
                        if (inWorkingPhase)
                        {
                            settleTimer?.Dispose();
                            settleTimer = this.dwellScheduler.Schedule(SettleDelay, completeStep);
                        }

                        break;
                    case TerminalStatus.Error:
                        stuckWatchdog?.Dispose();
                        stuckWatchdog = null;
                        settleTimer?.Dispose();
                        // Error fails the step even before any Working. A Working within the
                        // settle delay cancels the failure.
                        settleTimer = this.dwellScheduler.Schedule(SettleDelay, failStep);
                        break;
                    // Background activity keeps the step open and cancels a pending completion or
                    // failure.
                    case TerminalStatus.BackgroundActive:
                        settleTimer?.Dispose();
                        settleTimer = null;
                        armStuckWatchdog();
                        break;
                    case TerminalStatus.WaitingForUser:
                        settleTimer?.Dispose();
                        settleTimer = null;

                        if (entry.AutoAnswerEnabled)
                        {
                            terminal.Send(AutoAnswerPrompt);
                        }

                        armStuckWatchdog();
                        break;
                }
            };

            terminal.StatusChanged += onStatusChanged;
            // The watchdog is armed straight away, so a prompt that never changes the terminal's
            // status still times out when stuck handling is enabled.
            armStuckWatchdog();
            // On cancellation the step keeps its last recorded status and the run row is not
            // touched.
            ct.Register(new Action(() =>
            {
                terminal.StatusChanged -= onStatusChanged;
                settleTimer?.Dispose();
                stuckWatchdog?.Dispose();
                src.TrySetCanceled();
            }));
            return src.Task;
        }

        // Applies the entry's stuck action: Nudge sends the nudge prompt once per watchdog arming,
        // Kill kills the terminal and times the run out, MarkAndLeaveAlone times the run out and
        // leaves the terminal running. Kill and MarkAndLeaveAlone then call leaveAloneAction.
        private void HandleStuck(ScheduledPrompt entry, ITerminalHandle terminal, ScheduledPromptRun run, IScheduledPromptRepository repository, ref bool nudged, Action leaveAloneAction)
        {
            switch (entry.StuckAction)
            {
                // An unrecognised stuck action does nothing, and the wait goes on.
                default:
                    return;
                case StuckAction.Nudge:
                    // nudged is the caller's captured flag, reset on every arming. Later firings
                    // after the one nudge do nothing, so Nudge never ends the wait or times out
                    // the run.
                    if (!nudged)
                    {
                        nudged = true;
                        terminal.Send(entry.StuckNudgePrompt);
                        Append(run, repository, "stuck: nudge prompt sent");
                        return;
                    }
                    break;
                case StuckAction.Kill:
                    Append(run, repository, "stuck: killing the terminal, run timed out");
                    // The run is only marked TimedOut after Kill returns. If Kill throws, the run
                    // is not marked and the wait is not ended.
                    terminal.Kill();
                    run.Outcome = ScheduledRunOutcome.TimedOut;
                    run.FinishedAtUtc = DateTime.UtcNow;
                    repository.UpdateRun(run);
                    leaveAloneAction();
                    return;
                case StuckAction.MarkAndLeaveAlone:
                    Append(run, repository, "stuck: timed out, terminal left alone");
                    run.Outcome = ScheduledRunOutcome.TimedOut;
                    run.FinishedAtUtc = DateTime.UtcNow;
                    repository.UpdateRun(run);
                    leaveAloneAction();
                    break;
            }
        }

        // Wait given to a newly opened chain terminal before its first prompt is sent.
        private static readonly TimeSpan NewTerminalStartupDelay = TimeSpan.FromSeconds(10d);

        // Delay after Idle or Error before a step is resolved.
        private static readonly TimeSpan SettleDelay = TimeSpan.FromSeconds(4d);
    }
}
