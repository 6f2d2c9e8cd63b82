/*
 * A state machine that walks a bound tour. The host calls the action methods (Start, Next, Back,
 * SkipStep, Retry, Exit) and a periodic Tick. Start resets the per-tour fields and either shows a
 * start notice or begins the first step. Before a step is shown its Requires check runs, and a
 * failing check switches to Remedy until it passes. Each tick re-reads the active target rectangle
 * and advances a step once its CompletesWhen turns true. After LostTargetTicks consecutive misses
 * it enters LostTarget, remembering which state to return to. Every change goes through SetState
 * and raises StateChanged, and Completed or Exited also carry the tour id.
 */
using System;
using System.Drawing;

namespace ZaldeRix.Core.Tours
{
    /// <summary>
    /// Snapshot produced by TourRunner.View. Each Key property is a text key carried alongside the
    /// literal text.
    /// </summary>
    public sealed class TourView
    {
        public TourState State { get; set; }

        public string TitleKey { get; set; }

        public string Title { get; set; }

        public string BodyKey { get; set; }

        public string Body { get; set; }

        public int StepNumber { get; set; }

        public int StepCount { get; set; }

        public Rectangle? Target { get; set; }

        public bool ShowNext { get; set; }

        public bool AutoAdvances { get; set; }

        public bool ShowBack { get; set; }

        public bool ShowSkip { get; set; }

        /// <summary>
        /// Defaults to true, so views that never set it (start notice, lost target) keep exit
        /// visible.
        /// </summary>
        public bool ShowExit { get; set; } = true;

        public bool IsRemedy { get; set; }

        public bool IsInteractive { get; set; }

        public bool IsLastStep { get; set; }
    }

    public sealed class TourRunner
    {
        /// <summary>
        /// Consecutive ticks without a target rectangle before the runner switches to LostTarget.
        /// </summary>
        public const int LostTargetTicks = 3;

        private BoundTour tour;
        private int index;
        private TourState state;
        /// <summary>
        /// State current when the target was lost (Remedy or ShowingStep). TickLost uses it to pick
        /// which target and check to retry and which state to return to.
        /// </summary>
        private TourState preLossState;
        /// <summary>
        /// True while remedying the tour-level StartRequires before step 0. Views then show step
        /// number 0 and no Back.
        /// </summary>
        private bool onStartRequires;
        /// <summary>
        /// Set only when a step is reached through Back. It suppresses auto-advance by
        /// CompletesWhen and shows Next, so a revisited step whose condition already holds does not
        /// jump forward again.
        /// </summary>
        private bool nextPressed;
        private int ticksAbsent;
        /// <summary>
        /// Last target rectangle read, or null when absent.
        /// </summary>
        private Rectangle? spot;

        public TourState State
        {
            get
            {
                return state;
            }
        }

        public BoundTour Tour
        {
            get
            {
                return tour;
            }
        }

        /// <summary>
        /// Completed and Exited count as inactive, so Start can run a new tour after either.
        /// </summary>
        public bool IsActive
        {
            get { return state != TourState.Idle && state != TourState.Completed && state != TourState.Exited; }
        }

        public TourView View
        {
            get
            {
                // A fresh view on every read. Without a tour only State, Target and StepCount 0
                // are set.
                TourView view = new TourView { State = state, Target = spot, StepCount = tour == null ? 0 : tour.Steps.Count };
                if (tour == null)
                {
                    return view;
                }
                switch (state)
                {
                    case TourState.StartNotice:
                        view.TitleKey = TourTextKeys.TourTitle(tour.Id);
                        view.Title = tour.Title;
                        view.BodyKey = TourTextKeys.StartNotice(tour.Id);
                        view.Body = tour.StartNotice;
                        view.Target = null;
                        break;
                    case TourState.Remedy:
                        FillRemedyView(view);
                        break;
                    case TourState.ShowingStep:
                        FillStepView(view);
                        break;
                    case TourState.LostTarget:
                        view.Target = null;
                        // Lost target: no spotlight and Skip always offered. Back is offered only
                        // past step 0 and outside the start remedy.
                        view.StepNumber = onStartRequires ? 0 : index + 1;
                        view.ShowBack = !onStartRequires && index > 0;
                        view.ShowSkip = true;
                        view.ShowNext = false;
                        break;
                }
                return view;
            }
        }

        public event EventHandler StateChanged;

        public event EventHandler<string> Completed;

        public event EventHandler<string> Exited;

        public void Start(BoundTour tour)
        {
            if (tour == null)
            {
                throw new ArgumentNullException("tour");
            }
            // A second Start while any tour state is running is refused rather than restarting.
            if (IsActive)
            {
                throw new InvalidOperationException("A tour is already running.");
            }
            this.tour = tour;
            index = 0;
            onStartRequires = false;
            nextPressed = false;
            ticksAbsent = 0;
            spot = null;
            // An empty or null notice skips straight to the first step.
            if (!string.IsNullOrEmpty(tour.StartNotice))
            {
                SetState(TourState.StartNotice);
            }
            else
            {
                BeginFirstStep();
            }
        }

        public void AcceptStartNotice()
        {
            if (state == TourState.StartNotice)
            {
                BeginFirstStep();
            }
        }

        public void Next()
        {
            if (state == TourState.ShowingStep)
            {
                AdvanceFromStep();
            }
        }

        public void Back()
        {
            // Allowed from Remedy, ShowingStep or LostTarget. The true argument marks the
            // revisited step as entered through Back.
            if (!CanNavigateFromStep() || onStartRequires || index == 0)
            {
                return;
            }
            ShowStep(index - 1, true);
        }

        public void SkipStep()
        {
            if (!CanNavigateFromStep())
            {
                return;
            }
            // From the start remedy, skipping goes to step 0, which may itself enter that step's
            // remedy.
            if (onStartRequires)
            {
                ShowStep(0, false);
                return;
            }
            // Skipping the last step ends with Exited, not Completed.
            if (index >= tour.Steps.Count - 1)
            {
                Exit();
                return;
            }
            ShowStep(index + 1, false);
        }

        public void Retry()
        {
            if (state != TourState.LostTarget)
            {
                return;
            }
            // Resets the miss count and runs one lost-state check at once instead of waiting for
            // Tick.
            ticksAbsent = 0;
            TickLost();
        }

        public void Exit()
        {
            if (!IsActive)
            {
                return;
            }
            Finish(TourState.Exited);
        }

        /// <summary>
        /// StartNotice, Idle and finished states ignore ticks.
        /// </summary>
        public void Tick()
        {
            switch (state)
            {
                case TourState.Remedy:
                    TickRemedy();
                    break;
                case TourState.ShowingStep:
                    TickStep();
                    break;
                case TourState.LostTarget:
                    TickLost();
                    break;
            }
        }

        private void BeginFirstStep()
        {
            // The tour-level requirement is checked once here. If it fails, the remedy runs with
            // onStartRequires set.
            if (tour.StartRequires != null && !SafeCheck(tour.StartRequires.Check))
            {
                onStartRequires = true;
                EnterRemedy();
                return;
            }
            ShowStep(0, false);
        }

        private void ShowStep(int newIndex, bool allowNextButton)
        {
            index = newIndex;
            onStartRequires = false;
            ticksAbsent = 0;
            BoundStep step = tour.Steps[newIndex];
            // Even after Back, a step whose Buttons.Next is explicitly false does not get
            // nextPressed.
            nextPressed = allowNextButton && (step.Buttons == null || step.Buttons.Next != false);

            // index already points at the new step, so Active() and the remedy view use this
            // step's requirement.
            if (step.Requires != null && !SafeCheck(step.Requires.Check))
            {
                EnterRemedy();
                return;
            }
            spot = ReadTarget(step.Target);
            SetState(TourState.ShowingStep);
        }

        private void EnterRemedy()
        {
            ticksAbsent = 0;
            // The spotlight switches to the remedy's target immediately, without waiting for a
            // tick.
            spot = ReadTarget(Active().Remedy.Target);
            SetState(TourState.Remedy);
        }

        private BoundRequirement Active()
        {
            return onStartRequires ? tour.StartRequires : tour.Steps[index].Requires;
        }

        private void AdvanceFromStep()
        {
            if (index >= tour.Steps.Count - 1)
            {
                // Advancing from the last step completes the tour.
                Finish(TourState.Completed);
                return;
            }
            ShowStep(index + 1, false);
        }

        private void Finish(TourState terminal)
        {
            // State changes and StateChanged fires before Completed or Exited handlers run.
            SetState(terminal);
            EventHandler<string> handler = terminal == TourState.Completed ? Completed : Exited;
            if (handler != null)
            {
                handler(this, tour.Id);
            }
        }

        private bool CanNavigateFromStep()
        {
            return state == TourState.Remedy || state == TourState.ShowingStep || state == TourState.LostTarget;
        }

        private void TickRemedy()
        {
            BoundRequirement requirement = Active();
            // Once the requirement passes, the runner returns to the step or start. Otherwise it
            // keeps tracking the remedy's target.
            if (SafeCheck(requirement.Check))
            {
                ResumeActivePosition();
                return;
            }
            TrackTarget(requirement.Remedy.Target);
        }

        private void TickStep()
        {
            BoundStep step = tour.Steps[index];
            // Auto-advance is tested before tracking, so a finished step moves on even if its
            // target has vanished.
            if (step.CompletesWhen != null && !nextPressed && SafeCheck(step.CompletesWhen))
            {
                AdvanceFromStep();
                return;
            }
            TrackTarget(step.Target);
        }

        private void TickLost()
        {
            // Remedy checks continue while lost, so satisfying the requirement resumes the tour
            // even without a target.
            if (preLossState == TourState.Remedy)
            {
                BoundRequirement requirement = Active();
                if (SafeCheck(requirement.Check))
                {
                    ResumeActivePosition();
                    return;
                }
                ResolveTarget(requirement.Remedy.Target, TourState.Remedy);
                return;
            }
            BoundStep step = tour.Steps[index];
            if (step.CompletesWhen != null && !nextPressed && SafeCheck(step.CompletesWhen))
            {
                AdvanceFromStep();
                return;
            }
            ResolveTarget(step.Target, TourState.ShowingStep);
        }

        private void ResumeActivePosition()
        {
            // Leaving the start remedy goes through ShowStep(0), which also runs step 0's
            // Requires. A step's own remedy re-shows that step directly, keeping nextPressed.
            if (onStartRequires)
            {
                ShowStep(0, false);
                return;
            }
            ticksAbsent = 0;
            spot = ReadTarget(tour.Steps[index].Target);
            SetState(TourState.ShowingStep);
        }

        /// <summary>
        /// With LostTargetTicks 3, misses count 1, 2, 3 and the third switches to LostTarget. Any
        /// found rectangle resets the count to 0.
        /// </summary>
        private void TrackTarget(Func<Rectangle?> target)
        {
            spot = ReadTarget(target);
            if (spot != null)
            {
                ticksAbsent = 0;
                return;
            }
            ticksAbsent++;
            if (ticksAbsent >= LostTargetTicks)
            {
                // Recorded before SetState, so TickLost knows where to return.
                preLossState = state;
                SetState(TourState.LostTarget);
            }
        }

        /// <summary>
        /// While the target is still missing nothing changes, so the state stays LostTarget and
        /// spot is unchanged.
        /// </summary>
        private void ResolveTarget(Func<Rectangle?> target, TourState returnState)
        {
            Rectangle? found = ReadTarget(target);
            if (found != null)
            {
                spot = found;
                ticksAbsent = 0;
                SetState(returnState);
            }
        }

        private void FillStepView(TourView view)
        {
            BoundStep step = tour.Steps[index];
            view.TitleKey = TourTextKeys.StepTitle(tour.Id, step.Id);
            view.Title = step.Title;
            view.BodyKey = TourTextKeys.StepBody(tour.Id, step.Id);
            view.Body = step.Body;
            view.StepNumber = index + 1;
            TourButtons buttons = step.Buttons;
            // An explicit Buttons.Next wins. Otherwise Next shows when the step has no
            // CompletesWhen or was entered through Back.
            view.ShowNext = buttons == null || buttons.Next == null ? step.CompletesWhen == null || nextPressed : buttons.Next.Value;
            view.AutoAdvances = step.CompletesWhen != null && !nextPressed;
            // Without an explicit Interactive value, steps with a CompletesWhen condition count as
            // interactive.
            view.IsInteractive = step.Interactive == null ? step.CompletesWhen != null : step.Interactive.Value;
            view.ShowBack = index > 0 && (buttons == null || buttons.Back == null || buttons.Back.Value);
            view.ShowSkip = buttons == null || buttons.Skip == null || buttons.Skip.Value;
            view.ShowExit = buttons == null || buttons.Exit == null || buttons.Exit.Value;
            view.IsLastStep = index == tour.Steps.Count - 1;
        }

        private void FillRemedyView(TourView view)
        {
            BoundRemedy remedy = Active().Remedy;
            // The start-requirement remedy uses TourTextKeys.StartId in place of a step id in its
            // text keys.
            string stepId = onStartRequires ? TourTextKeys.StartId : tour.Steps[index].Id;
            view.TitleKey = TourTextKeys.RemedyTitle(tour.Id, stepId);
            view.Title = remedy.Title;
            view.BodyKey = TourTextKeys.RemedyBody(tour.Id, stepId);
            view.Body = remedy.Body;
            view.StepNumber = onStartRequires ? 0 : index + 1;
            view.ShowNext = false;
            view.IsRemedy = true;
            view.IsInteractive = true;
            // The start remedy has no step, so Skip and Exit fall back to shown.
            BoundStep step = onStartRequires ? null : tour.Steps[index];
            TourButtons buttons = step == null ? null : step.Buttons;
            view.ShowBack = !onStartRequires && index > 0 && (buttons == null || buttons.Back == null || buttons.Back.Value);
            view.ShowSkip = buttons == null || buttons.Skip == null || buttons.Skip.Value;
            view.ShowExit = buttons == null || buttons.Exit == null || buttons.Exit.Value;
        }

        /// <summary>
        /// A null check, or one that throws, counts as not satisfied, so a bad check cannot break
        /// the runner.
        /// </summary>
        private static bool SafeCheck(Func<bool> check)
        {
            try
            {
                return check != null && check();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A null delegate or an exception counts as a missing target, which feeds the lost-target
        /// count.
        /// </summary>
        private static Rectangle? ReadTarget(Func<Rectangle?> target)
        {
            try
            {
                return target == null ? null : target();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Raises StateChanged even when the value is unchanged, as when ResolveTarget returns to a
        /// state.
        /// </summary>
        private void SetState(TourState value)
        {
            state = value;
            EventHandler changed = StateChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }
    }
}
