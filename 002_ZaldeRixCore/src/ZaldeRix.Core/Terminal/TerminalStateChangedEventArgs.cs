/*
 * Carries the id and new status of a terminal whose state changed. Both are set in the constructor
 * and cannot change afterward.
 */
using System;

namespace ZaldeRix.Core.Terminal
{
    /// <summary>
    /// ターミナルの状態が変更されたときに発生するイベントの引数。
    /// </summary>
    public sealed class TerminalStateChangedEventArgs : EventArgs
    {
        /// <summary>状態が変わったターミナルの識別子</summary>
        public Guid TerminalId { get; }

        /// <summary>ターミナルの現在のステータス</summary>
        public TerminalStatus Status { get; }

        public TerminalStateChangedEventArgs(Guid terminalId, TerminalStatus status)
        {
            TerminalId = terminalId;
            Status = status;
        }
    }
}
