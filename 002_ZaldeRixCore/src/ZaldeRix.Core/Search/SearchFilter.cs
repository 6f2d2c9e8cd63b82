using System;
using System.Collections.Generic;
using ZaldeRix.Core.Repositories;

namespace ZaldeRix.Core.Search
{
    /// <summary>
    /// 検索（既存検索＋高度検索）に使う検索条件を運ぶオブジェクト。
    /// 条件が未指定の項目はフィルタしない。
    /// </summary>
    public class SearchFilter
    {
        /// <summary>
        /// キーワード（部分一致）。
        /// </summary>
        public string Keyword { get; set; }

        /// <summary>
        /// 付ける/付けないタグ（複数選択時の条件。事前にAND/ORを解いた結果のIDリスト）。
        /// 空の場合はタグ条件なし。
        /// </summary>
        public IReadOnlyList<Guid> TagIds { get; set; } = Array.Empty<Guid>();

        /// <summary>
        /// 添付あり/なし。未指定（null）はフィルタしない。
        /// </summary>
        public bool? HasAttachments { get; set; }

        /// <summary>
        /// 日付条件の種類。
        /// </summary>
        public DateFilterKind DateKind { get; set; } = DateFilterKind.None;

        /// <summary>
        /// 検索年月日。DateKindがNone以外の時に使う。
        /// </summary>
        public DateTime? Date { get; set; }

        /// <summary>
        /// 検索対象プロジェクトId（現在のプロジェクトのみ検索する場合は、
        /// 検索時のselectionId。全プロジェクト検索時はnull＝全て対象）。
        /// </summary>
        public Guid? ProjectId { get; set; }

        /// <summary>
        /// ノートを検索対象に含める。
        /// </summary>
        public bool IncludeNotes { get; set; } = true;

        /// <summary>
        /// プロンプト/指示履歴を検索対象に含める。
        /// </summary>
        public bool IncludePrompts { get; set; } = true;
    }
}
