/*
 * Controls one terminal: sends prompts, kills it, exposes status, status start time, last reply
 * and project id, and raises StatusChanged.
 */
using System;
using ZaldeRix.Core.Terminal;

namespace ZaldeRix.Core.Scheduling
{
    public interface ITerminalHandle
    {
        event EventHandler<TerminalStatus> StatusChanged;
        TerminalStatus CurrentStatus { get; }
        DateTime CurrentStatusSince { get; }
        string LastReplyText { get; }
        Guid? ProjectId { get; }
        void Send(string prompt);
        void Kill();
    }
}
