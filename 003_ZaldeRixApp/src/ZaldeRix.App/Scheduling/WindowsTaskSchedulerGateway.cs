using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using ZaldeRix.Core.Models;

namespace ZaldeRix.App.Scheduling
{
    /// <summary>
    /// Keeps each Crypt entry's task in the system's task scheduler through its <c>schtasks</c>
    /// command. The task is named from the entry's id and runs
    /// <c>"&lt;ZaldeRix.exe&gt;" --run-scheduled &lt;id&gt;</c> at the entry's local time: once,
    /// daily, or weekly on the entry's days. Under Mono the program is started through the
    /// runtime running this process: <c>"&lt;mono&gt;" "&lt;ZaldeRix.exe&gt;" --run-scheduled &lt;id&gt;</c>.
    /// </summary>
    public class WindowsTaskSchedulerGateway : IWindowsTaskSchedulerGateway
    {
        private const string TaskNamePrefix = "ZaldeRix_";
        private const string RunScheduledSwitch = "--run-scheduled";

        /// <summary>
        /// Creates the entry's task, or replaces it (<c>/F</c>) when it exists.
        /// </summary>
        public void CreateOrUpdate(ScheduledPrompt cryptEntry)
        {
            if (cryptEntry.ScheduledAtUtc == null)
            {
                throw new InvalidOperationException("The entry has no scheduled time.");
            }

            DateTime local = DateTime.SpecifyKind(cryptEntry.ScheduledAtUtc.Value, DateTimeKind.Utc).ToLocalTime();
            StringBuilder arguments = new StringBuilder();
            arguments.Append("/Create /TN ").Append(Quote(TaskName(cryptEntry.Id)));
            arguments.Append(" /TR ").Append(Quote(BuildCommand(cryptEntry.Id)));
            switch (cryptEntry.RecurrenceKind)
            {
                case RecurrenceKind.Daily:
                    arguments.Append(" /SC DAILY");
                    break;
                case RecurrenceKind.Weekly:
                    arguments.Append(" /SC WEEKLY /D ").Append(FormatDays(cryptEntry.RecurrenceDaysOfWeek, local.DayOfWeek));
                    break;
                default:
                    arguments.Append(" /SC ONCE");
                    break;
            }
            arguments.Append(" /ST ").Append(local.ToString("HH:mm", CultureInfo.InvariantCulture));
            arguments.Append(" /SD ").Append(FormatDate(local));
            arguments.Append(" /F");
            Run(arguments.ToString(), true);
        }

        /// <summary>
        /// Removes the entry's task; a task that is not there is left as it is.
        /// </summary>
        public void Delete(Guid entryId)
        {
            string name = Quote(TaskName(entryId));
            if (Run("/Query /TN " + name, false) != 0)
            {
                return;
            }
            Run("/Delete /TN " + name + " /F", true);
        }

        private static string TaskName(Guid entryId)
        {
            return TaskNamePrefix + entryId.ToString("D");
        }

        private static string BuildCommand(Guid entryId)
        {
            string program = Quote(typeof(WindowsTaskSchedulerGateway).Assembly.Location);
            string command = program + " " + RunScheduledSwitch + " " + entryId.ToString("D");
            if (Type.GetType("Mono.Runtime") != null)
            {
                command = Quote(Process.GetCurrentProcess().MainModule.FileName) + " " + command;
            }
            return command;
        }

        private static string FormatDays(RecurrenceDays days, DayOfWeek fallback)
        {
            StringBuilder text = new StringBuilder();
            AppendDay(text, days, RecurrenceDays.Monday, "MON");
            AppendDay(text, days, RecurrenceDays.Tuesday, "TUE");
            AppendDay(text, days, RecurrenceDays.Wednesday, "WED");
            AppendDay(text, days, RecurrenceDays.Thursday, "THU");
            AppendDay(text, days, RecurrenceDays.Friday, "FRI");
            AppendDay(text, days, RecurrenceDays.Saturday, "SAT");
            AppendDay(text, days, RecurrenceDays.Sunday, "SUN");
            if (text.Length == 0)
            {
                // No day chosen: the day of the scheduled date.
                text.Append(fallback.ToString().Substring(0, 3).ToUpperInvariant());
            }
            return text.ToString();
        }

        private static void AppendDay(StringBuilder text, RecurrenceDays days, RecurrenceDays day, string name)
        {
            if ((days & day) == 0)
            {
                return;
            }
            if (text.Length > 0)
            {
                text.Append(',');
            }
            text.Append(name);
        }

        /// <summary>
        /// schtasks reads /SD in the order of the system's short date (day, month, year as the
        /// regional settings put them) with '/' between them and a four-digit year.
        /// </summary>
        private static string FormatDate(DateTime date)
        {
            string pattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            int day = pattern.IndexOf('d');
            int month = pattern.IndexOf('M');
            int year = pattern.IndexOf('y');
            string dd = date.ToString("dd", CultureInfo.InvariantCulture);
            string mm = date.ToString("MM", CultureInfo.InvariantCulture);
            string yyyy = date.ToString("yyyy", CultureInfo.InvariantCulture);
            if (year >= 0 && year < month && year < day)
            {
                return yyyy + "/" + mm + "/" + dd;
            }
            if (day >= 0 && day < month)
            {
                return dd + "/" + mm + "/" + yyyy;
            }
            return mm + "/" + dd + "/" + yyyy;
        }

        /// <summary>
        /// One argument for the command line: in double quotes, inner quotes as \".
        /// </summary>
        private static string Quote(string value)
        {
            return "\"" + value.Replace("\"", "\\\"") + "\"";
        }

        private static int Run(string arguments, bool throwOnFailure)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("schtasks", arguments);
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            using (Process process = Process.Start(startInfo))
            {
                Task<string> errorReading = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                string error = errorReading.Result;
                process.WaitForExit();
                if (process.ExitCode != 0 && throwOnFailure)
                {
                    string message = (error.Trim().Length > 0 ? error : output).Trim();
                    throw new InvalidOperationException("schtasks " + arguments + " failed (" + process.ExitCode.ToString(CultureInfo.InvariantCulture) + "): " + message);
                }
                return process.ExitCode;
            }
        }
    }
}
