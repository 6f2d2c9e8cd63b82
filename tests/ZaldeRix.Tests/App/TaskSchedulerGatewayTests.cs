/*
 * Checks that WindowsTaskSchedulerGateway creates, replaces and deletes a scheduled task for a
 * ScheduledPrompt. The tasks are read back by running schtasks from the PATH. Query asks schtasks
 * for verbose list output on the task named "ZaldeRix_" plus the entry's Guid and returns the exit
 * code, so 0 means the task exists.
 */
using System;
using System.Diagnostics;
using Xunit;
using ZaldeRix.App.Scheduling;
using ZaldeRix.Core.Models;

namespace ZaldeRix.Tests.App
{
    /// <summary>The gateway against the schtasks stand-in that ./test.sh puts on PATH.</summary>
    public class TaskSchedulerGatewayTests
    {
        private static int Query(Guid id, out string output)
        {
            // Standard output is read to its end before WaitForExit, so the child never blocks on
            // a full output pipe while the test waits.
            using (Process process = Process.Start(new ProcessStartInfo("schtasks", "/Query /TN ZaldeRix_" + id + " /V /FO LIST") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void AnEntrysTaskIsCreatedReplacedAndDeleted()
        {
            var gateway = new WindowsTaskSchedulerGateway();
            // A one-time entry at a fixed UTC time. The task is expected to show "One Time Only"
            // and the same time converted to local HH:mm.
            var entry = new ScheduledPrompt { Id = Guid.NewGuid(), TriggerKind = ScheduledTriggerKind.Crypt, ScheduledAtUtc = new DateTime(2027, 3, 1, 8, 30, 0, DateTimeKind.Utc) };

            gateway.CreateOrUpdate(entry);
            Assert.Equal(0, Query(entry.Id, out string created));
            Assert.Contains("--run-scheduled " + entry.Id, created);
            // The task must run the gateway's own assembly path, in quotes, with --run-scheduled
            // and the entry's Guid.
            Assert.Contains("\"" + typeof(WindowsTaskSchedulerGateway).Assembly.Location + "\"", created);
            Assert.Contains("One Time Only", created);
            Assert.Contains(entry.ScheduledAtUtc.Value.ToLocalTime().ToString("HH:mm"), created);

            // Making the entry weekly on Monday and Friday and moving it two hours later, then
            // saving again, must replace the task rather than add one. The query then shows "MON,
            // FRI" and the new time.
            entry.RecurrenceKind = RecurrenceKind.Weekly;
            entry.RecurrenceDaysOfWeek = RecurrenceDays.Monday | RecurrenceDays.Friday;
            entry.ScheduledAtUtc = entry.ScheduledAtUtc.Value.AddHours(2);
            gateway.CreateOrUpdate(entry);
            Assert.Equal(0, Query(entry.Id, out string replaced));
            Assert.Contains("MON, FRI", replaced);
            Assert.Contains(entry.ScheduledAtUtc.Value.ToLocalTime().ToString("HH:mm"), replaced);

            gateway.Delete(entry.Id);
            Assert.NotEqual(0, Query(entry.Id, out _));
            // Deleting a task that no longer exists must not throw.
            gateway.Delete(entry.Id);
            // An entry carrying only an Id, with no trigger settings, is refused with
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => gateway.CreateOrUpdate(new ScheduledPrompt { Id = Guid.NewGuid() }));
        }
    }
}
