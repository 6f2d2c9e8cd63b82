/*
 * Carries one command file's parsed fields as plain settable properties with no checks; a property
 * left unset stays null, false or zero, so readers must allow for that.
 */
namespace ZaldeRix.Core.Terminal
{
    /// <summary>
    /// .claude/commands/*.md の 1 ファイル分の解析結果（<see cref="ClaudeCommandParser"/> が生成する）。
    /// </summary>
    public sealed class ClaudeCommandFile
    {
        /// <summary>"/" 付きのコマンド名（ファイル名から）。</summary>
        public string Name { get; set; }
        /// <summary>
        /// FileName and FullPath are set independently; nothing here keeps them consistent with
        /// Name.
        /// </summary>
        public string FileName { get; set; }
        public string Description { get; set; }
        public string ArgumentHint { get; set; }
        public string Syntax { get; set; }
        public string ParameterDescription { get; set; }
        public string ClaudeSummary { get; set; }
        public string Body { get; set; }
        public string FullPath { get; set; }
        public bool UsesArgumentsPlaceholder { get; set; }
        public int MaxPositionalArg { get; set; }
    }
}
