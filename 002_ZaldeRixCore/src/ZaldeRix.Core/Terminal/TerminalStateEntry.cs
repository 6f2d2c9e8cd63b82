/*
 * Holds terminal state. TerminalTransition records one status with its UTC entry time and duration
 * in milliseconds, and TerminalStateEntry holds a terminal's label, current status, times, last
 * reply and history of transitions.
 */
using System;
using System.Collections.Generic;

namespace ZaldeRix.Core.Terminal
{
    /// <summary>
    /// ターミナルの状態遷移を表すエントリ。
    /// </summary>
    public sealed class TerminalTransition
    {
        public TerminalStatus Status { get; set; }
        public DateTime EnteredAtUtc { get; set; }
        public double DurationMs { get; set; }
    }

    /// <summary>
    /// 個々のターミナルの状態情報。
    /// </summary>
    public sealed class TerminalStateEntry
    {
        public Guid TerminalId { get; set; }
        public string Label { get; set; }
        public TerminalStatus Status { get; set; }
        public DateTime EnteredAtUtc { get; set; }
        public DateTime RegisteredAtUtc { get; set; }
        /// <summary>
        /// Starts empty, not null. TerminalElapsedTimeCalculator scans it from the end, treating it
        /// as oldest-first.
        /// </summary>
        public List<TerminalTransition> History { get; set; } = new List<TerminalTransition>();

        /// <summary>
        /// 最後に応答した文字列。null を許容する。
        /// </summary>
        public string LastReplyText { get; set; }
    }
}
