/*
 * Relays each recorded prompt-history entry to whatever handlers subscribed to the static
 * PromptRecorded event.
 */
using System;
using ZaldeRix.Core.Models;

namespace ZaldeRix.Core.Terminal
{
    /// <summary>
    /// プロンプト送信確定時に発行するイベント。
    /// Core 層の履歴保存と App 層の通知/ログ連携を疎結合に保つための橋渡しクラス。
    /// </summary>
    public static class PromptHistoryEvents
    {
        /// <summary>プロンプト履歴にエントリが保存されたときに発火する静的イベント。</summary>
        public static event Action<PromptHistoryEntry> PromptRecorded;

        /// <summary>PromptRecorded を発火する。</summary>
        public static void RaisePromptRecorded(PromptHistoryEntry entry)
        {
            // Copying to a local keeps the null check and the call on the same delegate. With no
            // subscribers nothing happens.
            var handler = PromptRecorded;
            handler?.Invoke(entry);
        }
    }
}
