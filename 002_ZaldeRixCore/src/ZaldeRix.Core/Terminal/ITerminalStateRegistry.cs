/*
 * Tracks status per terminal id, registered with a label and unregistered by id. Status is set
 * with optional reply text; callers read status, its since-time, last reply, transition history
 * and all entries, and watch StatusChanged.
 */
using System;
using System.Collections.Generic;

namespace ZaldeRix.Core.Terminal
{
    public interface ITerminalStateRegistry
    {
        void Register(Guid terminalId, string label);
        void Unregister(Guid terminalId);
        void SetStatus(Guid terminalId, TerminalStatus status, string replyText = null);
        TerminalStatus GetStatus(Guid terminalId);
        DateTime GetStatusSince(Guid terminalId);
        string GetLastReplyText(Guid terminalId);
        IReadOnlyList<TerminalTransition> GetHistory(Guid terminalId);
        IReadOnlyList<TerminalStateEntry> GetAll();
        event EventHandler<TerminalStateChangedEventArgs> StatusChanged;
    }
}
