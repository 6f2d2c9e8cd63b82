/*
 * Measures how long a terminal has been working by scanning its transition history backward from
 * the newest entry.
 */
using System;
using System.Collections.Generic;

namespace ZaldeRix.Core.Terminal
{
    /// <summary>
    /// ターミナル状態遷移履歴から、
    /// 「最後のWork開始」からの経過時間を計算するユーティリティ。
    /// </summary>
    public static class TerminalElapsedTimeCalculator
    {
        /// <summary>
        /// 指定した履歴リストの最後の Working 開始時刻から現在時刻（UTC）までの経過時間を返す。
        /// </summary>
        /// <param name="history">TerminalStateEntry の History リスト</param>
        /// <param name="nowUtc">現在時刻（UTC）</param>
        /// <returns>最後の Working 開始からの経過時間。まだ Working を開始していなければ Zero。</returns>
        public static TimeSpan SinceLastWorkingStarted(IReadOnlyList<TerminalTransition> history, DateTime nowUtc)
        {
            // A null history counts as never having worked.
            if (history == null)
            {
                return TimeSpan.Zero;
            }

            DateTime? lastWorkingStart = null;

            // History は時系列順に並んでいるので末尾から遡って Working エントリを探す
            for (int i = history.Count - 1; i >= 0; i--)
            {
                var entry = history[i];
                if (entry.Status == TerminalStatus.WaitingForUser)
                {
                    // 直後が BackgroundActive なら同じ作業の続きとして遡り続ける
                    if (i + 1 < history.Count && history[i + 1].Status == TerminalStatus.BackgroundActive)
                    {
                        continue;
                    }
                    // A history that ends with WaitingForUser stops here at once and returns Zero.
                    break;
                }

                if (entry.Status == TerminalStatus.Working)
                {
                    lastWorkingStart = entry.EnteredAtUtc;
                }
            }

            if (!lastWorkingStart.HasValue)
            {
                return TimeSpan.Zero;
            }

            // If nowUtc is earlier than the start, the result is negative.
            return nowUtc - lastWorkingStart.Value;
        }
    }
}
