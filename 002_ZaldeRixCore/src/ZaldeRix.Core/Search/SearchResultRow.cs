using System;

namespace ZaldeRix.Core.Search
{
    /// <summary>
    /// 検索結果の1行。
    /// </summary>
    public class SearchResultRow
    {
        /// <summary>
        /// ノート/プロンプトの種類を示すデータ種類。
        /// </summary>
        public SearchResultType Type { get; set; }

        /// <summary>
        /// 該当ノートのId または プロンプト履歴のId。
        /// </summary>
        public Guid EntityId { get; set; }

        /// <summary>
        /// プロジェクトId。プロジェクト名だけではなくIdも付ける。
        /// </summary>
        public Guid ProjectId { get; set; }

        /// <summary>
        /// プロジェクト名。
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// ノートは題名、プロンプト履歴はプロンプト。全角空白と改行は半角空白へ変換する。
        /// 40文字を超える場合は先頭40文字に切り詰めて表示する。
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 日付（ノートは更新日時、プロンプト履歴は送信日時）。
        /// </summary>
        public DateTime Date { get; set; }
    }
}
