/*
 * Drives TourRunner through its states using bound tours built in code, and checks TourGeometry
 * placement, spotlight mode choice and TourProbeCache expiry. Each test calls Start and then makes
 * Tick, Next, Back, Retry and SkipStep calls by hand, reading State and View after each. Targets
 * and conditions are closures over locals, so a test can change what the runner sees between
 * ticks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Xunit;
using ZaldeRix.Core.Tours;

namespace ZaldeRix.Tests.Core
{
    public class TourRunnerTests
    {
        private static readonly Rectangle Spot = new Rectangle(100, 100, 40, 20);

        /// <summary>
        /// Every tour here has id "t", which is why the expected view keys begin with "tour.t".
        /// </summary>
        private static BoundTour Tour(string notice, BoundRequirement startRequires, params BoundStep[] steps)
        {
            return new BoundTour("t", "Tour", notice, startRequires, steps);
        }

        /// <summary>
        /// The id doubles as title and body.
        /// </summary>
        private static BoundStep Step(string id, Func<Rectangle?> target, Func<bool> completes = null)
        {
            return new BoundStep(id, id, id, target, completes, null);
        }

        [Fact]
        public void NoticeThenStepsThenCompleted()
        {
            var runner = new TourRunner();
            string completed = null;
            runner.Completed += (s, id) => completed = id;
            runner.Start(Tour("Hello", null, Step("a", () => Spot), Step("b", () => Spot)));

            // A tour with a notice shows it before any step, under a key derived from the tour id.
            Assert.Equal(TourState.StartNotice, runner.State);
            Assert.Equal("tour.t.notice", runner.View.BodyKey);
            runner.AcceptStartNotice();
            Assert.Equal(TourState.ShowingStep, runner.State);
            Assert.Equal(Spot, runner.View.Target);
            // The first step offers no Back, the second does and is also marked last.
            Assert.False(runner.View.ShowBack);
            runner.Next();
            Assert.True(runner.View.ShowBack);
            Assert.True(runner.View.IsLastStep);
            runner.Back();
            Assert.Equal(1, runner.View.StepNumber);
            runner.Next();
            // Next on the last step completes the tour, raises Completed with the tour id and
            // leaves the runner inactive.
            runner.Next();
            Assert.Equal(TourState.Completed, runner.State);
            Assert.Equal("t", completed);
            Assert.False(runner.IsActive);
        }

        [Fact]
        public void StartRequirementShowsRemedyUntilItHolds()
        {
            bool open = false;
            var runner = new TourRunner();
            var remedy = new BoundRemedy(() => Spot, "Open", "Open a project");
            runner.Start(Tour(null, new BoundRequirement(() => open, remedy), Step("a", () => Spot)));

            // While the requirement is false, the remedy is shown under the step name "start".
            // Each Tick rechecks it, and once it holds the first step appears.
            Assert.Equal(TourState.Remedy, runner.State);
            Assert.Equal("tour.t.step.start.remedy.title", runner.View.TitleKey);
            Assert.True(runner.View.IsRemedy);
            runner.Tick();
            Assert.Equal(TourState.Remedy, runner.State);
            open = true;
            runner.Tick();
            Assert.Equal(TourState.ShowingStep, runner.State);
            Assert.Equal(1, runner.View.StepNumber);
        }

        [Fact]
        public void LostTargetAfterTicksAndFoundAgain()
        {
            Rectangle? where = Spot;
            var runner = new TourRunner();
            runner.Start(Tour(null, null, Step("a", () => where)));
            where = null;
            // A missing target is tolerated for LostTargetTicks - 1 ticks; the next tick switches
            // to LostTarget with no target in the view.
            for (int i = 0; i < TourRunner.LostTargetTicks - 1; i++)
            {
                runner.Tick();
                Assert.Equal(TourState.ShowingStep, runner.State);
            }
            runner.Tick();
            Assert.Equal(TourState.LostTarget, runner.State);
            Assert.Null(runner.View.Target);
            // Retry while the target is still missing leaves the state unchanged; the Tick after
            // the target returns restores the step.
            runner.Retry();
            Assert.Equal(TourState.LostTarget, runner.State);
            where = Spot;
            runner.Tick();
            Assert.Equal(TourState.ShowingStep, runner.State);
        }

        [Fact]
        public void CompletesWhenAdvancesAndSkipOnLastStepExits()
        {
            bool done = false;
            string exited = null;
            var runner = new TourRunner();
            runner.Exited += (s, id) => exited = id;
            // Step b's target throws. The runner treats the throw as no target, and the exception
            // does not reach the test.
            runner.Start(Tour(null, null, Step("a", () => Spot, () => done), Step("b", () => { throw new InvalidOperationException(); })));

            // A step with a completion check advances on its own, so it is interactive and shows
            // no Next button.
            Assert.True(runner.View.AutoAdvances);
            Assert.True(runner.View.IsInteractive);
            Assert.False(runner.View.ShowNext);
            runner.Tick();
            Assert.Equal(1, runner.View.StepNumber);
            done = true;
            runner.Tick();
            Assert.Equal(2, runner.View.StepNumber);
            Assert.Null(runner.View.Target);
            // SkipStep on the last step exits rather than completes, raising Exited with the tour
            // id.
            runner.SkipStep();
            Assert.Equal(TourState.Exited, runner.State);
            Assert.Equal("t", exited);
            Assert.Throws<ArgumentNullException>(() => runner.Start(null));
        }

        [Fact]
        public void PopoverGoesBelowAboveOrCentred()
        {
            var host = new Rectangle(0, 0, 800, 600);
            var size = new Size(200, 100);

            // The first of the three numbers is the gap. The target's bottom is 50 + 30 = 80, and
            // 80 + 8 gives top 88. The 200-wide popover is centred on x 350, so its left edge is
            // 250 and the arrow sits at 350 - 250 = 100.
            PopoverPlacement below = TourGeometry.PlacePopover(host, new Rectangle(300, 50, 100, 30), size, 8, 10, 16);
            Assert.Equal(PopoverSide.Bottom, below.Side);
            Assert.Equal(88, below.Bounds.Top);
            Assert.Equal(100, below.ArrowOffset);

            // Below would need 570 + 8 + 100 = 678, past the host's 600, so it goes above at 540 -
            // 8 - 100 = 432.
            PopoverPlacement above = TourGeometry.PlacePopover(host, new Rectangle(300, 540, 100, 30), size, 8, 10, 16);
            Assert.Equal(PopoverSide.Above, above.Side);
            Assert.Equal(432, above.Bounds.Top);

            // With no target the popover is centred: (800 - 200) / 2 = 300 and (600 - 100) / 2 =
            // 250.
            PopoverPlacement centred = TourGeometry.PlacePopover(host, null, size, 8, 10, 16);
            Assert.Equal(PopoverSide.None, centred.Side);
            Assert.Equal(new Rectangle(300, 250, 200, 100), centred.Bounds);
        }

        [Fact]
        public void SpotlightModeFollowsTheView()
        {
            var host = new Rectangle(0, 0, 800, 600);
            var view = new TourView { State = TourState.ShowingStep, Target = new Rectangle(10, 10, 50, 50) };

            // A non-interactive step gives Look and an interactive one gives Click. A target
            // nearly as large as the host, or any state other than ShowingStep, gives Neutral.
            Assert.Equal(TourSpotlightMode.Look, TourSpotlightModes.For(view, host));
            view.IsInteractive = true;
            Assert.Equal(TourSpotlightMode.Click, TourSpotlightModes.For(view, host));
            view.Target = new Rectangle(0, 0, 790, 590);
            Assert.Equal(TourSpotlightMode.Neutral, TourSpotlightModes.For(view, host));
            view.State = TourState.StartNotice;
            view.Target = new Rectangle(10, 10, 50, 50);
            Assert.Equal(TourSpotlightMode.Neutral, TourSpotlightModes.For(view, host));
            // Four rectangles cover the host around the target and leave the target itself
            // undimmed.
            Assert.Equal(4, TourGeometry.DimRects(host, new Rectangle(10, 10, 50, 50)).Count);
        }

        [Fact]
        public void ProbeCacheReloadsAfterItsLifetime()
        {
            int loads = 0;
            DateTime now = new DateTime(2026, 1, 1);
            // The loader counts its calls and the clock is injected. The third read, exactly one
            // lifetime later, reloads, so the value expires when its age reaches the lifetime.
            var cache = new TourProbeCache<int>(() => ++loads, TimeSpan.FromSeconds(1), () => now);

            Assert.Equal(1, cache.Value);
            Assert.Equal(1, cache.Value);
            now = now.AddSeconds(1);
            Assert.Equal(2, cache.Value);
        }
    }
}
