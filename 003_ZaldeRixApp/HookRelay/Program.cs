using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ZaldeRix.HookRelay
{
    /// <summary>
    /// Claude Code's hook command. It reads the hook's JSON from standard input (hook_event_name,
    /// session_id, transcript_path and the event's own fields) and, when the agent runs in a ZaldeRix
    /// terminal (CID_BRIDGE_PIPE and CID_TERMINAL_ID set), sends that terminal's TerminalStateRegistry
    /// one message over its named pipe: a JSON object with tid, hook, createdAt and transcript_path,
    /// written in UTF-8 on a connection of its own that closes after it. Outside ZaldeRix it does nothing.
    /// </summary>
    internal static class Program
    {
        private const int ConnectTimeoutMs = 5000;

        private static int Main()
        {
            string pipeName = Environment.GetEnvironmentVariable("CID_BRIDGE_PIPE");
            string terminalId = Environment.GetEnvironmentVariable("CID_TERMINAL_ID");
            if (string.IsNullOrEmpty(pipeName) || string.IsNullOrEmpty(terminalId))
            {
                return 0;
            }

            try
            {
                string input;
                using (var reader = new StreamReader(Console.OpenStandardInput(), Encoding.UTF8))
                {
                    input = reader.ReadToEnd();
                }

                JObject hook = JObject.Parse(input);

                // createdAt carries the Notification's kind, which the registry tells apart
                // (permission_prompt, idle_prompt); other events give the time they were sent.
                var message = new JObject
                {
                    ["tid"] = terminalId,
                    ["hook"] = (string)hook["hook_event_name"],
                    ["createdAt"] = (string)hook["notification_type"] ?? DateTime.UtcNow.ToString("o"),
                    ["transcript_path"] = (string)hook["transcript_path"]
                };

                byte[] bytes = new UTF8Encoding(false).GetBytes(message.ToString(Newtonsoft.Json.Formatting.None));
                using (var client = new NamedPipeClientStream(".", pipeName, PipeDirection.Out))
                {
                    client.Connect(ConnectTimeoutMs);
                    client.Write(bytes, 0, bytes.Length);
                    client.Flush();
                }

                return 0;
            }
            catch (Exception ex)
            {
                // A relay that fails must not stop the agent: Claude Code shows this and goes on.
                Console.Error.WriteLine("ZaldeRix.HookRelay: " + ex.Message);
                return 1;
            }
        }
    }
}
