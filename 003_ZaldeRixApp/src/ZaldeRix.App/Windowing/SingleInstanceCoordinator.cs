using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace ZaldeRix.App.Windowing
{
    /// <summary>
    /// Keeps one running instance per user. The first instance (the primary) listens on a
    /// named pipe; a later launch finds that pipe, sends its command line through it and
    /// ends, and the primary hands each message to <c>MainForm.HandleForwardedLaunch</c>.
    /// Who is primary is decided by reaching the primary's pipe, not by a named Mutex: under
    /// Mono a Mutex does not exclude another process, and a second process may open a pipe
    /// server of the same name (taking the name over).
    /// </summary>
    internal sealed class SingleInstanceCoordinator
    {
        private const int ProbeTimeoutMilliseconds = 500;
        private const int ForwardTimeoutMilliseconds = 3000;
        /// <summary>
        /// Two instances let the next one listen while the previous connection is still being read
        /// (see Serve).
        /// </summary>
        private const int ServerInstances = 2;

        /// <summary>
        /// The user name is part of the pipe name, so each user gets a separate primary.
        /// </summary>
        private static readonly string PipeName = "ZaldeRix.SingleInstance." + Environment.UserName;

        private NamedPipeServerStream _firstServer;
        private NamedPipeClientStream _primaryConnection;

        /// <summary>
        /// True when no primary answers on the pipe, so this instance becomes the primary: its
        /// pipe is opened at once (a launch that comes before <see cref="StartPipeServer"/> waits
        /// on it). False when a primary answers; the connection is kept for
        /// <see cref="ForwardToPrimaryAndExit"/>.
        /// </summary>
        public bool TryBecomePrimary()
        {
            NamedPipeClientStream client = new NamedPipeClientStream(".", PipeName, PipeDirection.Out);
            try
            {
                // No listener within 500 ms, shown as a timeout or an IOException, means no
                // primary, and this process tries to become it.
                client.Connect(ProbeTimeoutMilliseconds);
                // The open connection occupies a primary instance until ForwardToPrimaryAndExit
                // writes to it and disposes it.
                _primaryConnection = client;
                return false;
            }
            catch (TimeoutException)
            {
                client.Dispose();
            }
            catch (IOException)
            {
                client.Dispose();
            }

            try
            {
                // Opened at once so later launches reach this process even before StartPipeServer
                // runs.
                _firstServer = CreateServer();
            }
            catch (IOException)
            {
                // Windows: the pipe's instances are all taken by another process.
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends <paramref name="message"/> (the launch arguments joined by spaces, or "focus")
        /// to the primary. The process itself is not ended here: the caller returns from Main
        /// right after.
        /// </summary>
        public void ForwardToPrimaryAndExit(string message)
        {
            NamedPipeClientStream client = _primaryConnection;
            // Cleared so the connection is disposed only once, here.
            _primaryConnection = null;
            try
            {
                // A reconnect is made only when no connection is left over from TryBecomePrimary.
                // A timeout or pipe error drops the message without notice.
                if (client == null)
                {
                    client = new NamedPipeClientStream(".", PipeName, PipeDirection.Out);
                    client.Connect(ForwardTimeoutMilliseconds);
                }
                // A null message sends zero bytes. The primary reads that as an empty string and
                // still passes it on.
                byte[] bytes = Encoding.UTF8.GetBytes(message ?? string.Empty);
                client.Write(bytes, 0, bytes.Length);
                client.Flush();
            }
            catch (TimeoutException)
            {
            }
            catch (IOException)
            {
            }
            finally
            {
                if (client != null)
                {
                    client.Dispose();
                }
            }
        }

        /// <summary>
        /// Serves the pipe on a background thread: each connection's text, read to its end, is
        /// passed to <paramref name="onMessage"/> on that thread (not the UI thread).
        /// </summary>
        public void StartPipeServer(Action<string> onMessage)
        {
            NamedPipeServerStream first = _firstServer;
            // Ownership of the first server moves to the serving thread.
            _firstServer = null;
            Thread thread = new Thread(() => Serve(first, onMessage));
            // A background thread does not keep the process alive after the main form closes.
            thread.IsBackground = true;
            thread.Name = "ZaldeRix single instance pipe";
            thread.Start();
        }

        private static void Serve(NamedPipeServerStream server, Action<string> onMessage)
        {
            while (true)
            {
                string message = null;
                NamedPipeServerStream next = null;
                try
                {
                    if (server == null)
                    {
                        // Null after a failure left no next server, so one is created here.
                        server = CreateServer();
                    }
                    server.WaitForConnection();
                    // The next instance is opened before this one closes, so the name stays
                    // served: a launch arriving meanwhile waits for it instead of being dropped.
                    next = CreateServer();
                    using (StreamReader reader = new StreamReader(server, Encoding.UTF8))
                    {
                        // ReadToEnd returns when the client disposes its end, which gives one
                        // message per connection.
                        message = reader.ReadToEnd();
                    }
                }
                catch (IOException)
                {
                    // Pauses so that a pipe failing repeatedly does not spin the loop.
                    Thread.Sleep(100);
                }
                finally
                {
                    if (server != null)
                    {
                        server.Dispose();
                    }
                    // After an IOException raised before the next server was created, next is null
                    // and the loop creates a fresh server.
                    server = next;
                }
                if (message != null)
                {
                    // Runs on this thread, so the next connection is not read until the callback
                    // returns.
                    onMessage(message);
                }
            }
        }

        private static NamedPipeServerStream CreateServer()
        {
            return new NamedPipeServerStream(PipeName, PipeDirection.In, ServerInstances, PipeTransmissionMode.Byte, PipeOptions.None);
        }
    }
}
