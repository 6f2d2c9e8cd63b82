/*
 * Merges notes and prompt-history entries that match a SearchFilter into one result list, sorted
 * newest first. Search builds a project Id-to-name map, then queries the note repository with the
 * whole filter and the prompt repository with only project, keyword and date fields. Prompts are
 * left out whenever a tag or attachment condition is set. Each row gets its project name through
 * GetProjectName and its display text through ConvertWideSpacesToHalf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZaldeRix.Core.Repositories;

namespace ZaldeRix.Core.Search
{
    /// <summary>
    /// ノートとプロンプト/指示履歴の検索結果を集めて、
    /// 「日付」項目で新しい順に並び替える。
    /// </summary>
    public class SearcherService
    {
        private readonly INoteRepository _noteRepository;
        private readonly IPromptHistoryRepository _promptHistoryRepository;
        private readonly IProjectRepository _projectRepository;

        public SearcherService(
            INoteRepository noteRepository,
            IPromptHistoryRepository promptHistoryRepository,
            IProjectRepository projectRepository)
        {
            _noteRepository = noteRepository;
            _promptHistoryRepository = promptHistoryRepository;
            _projectRepository = projectRepository;
        }

        /// <summary>
        /// SearchFilter条件に合うノートとプロンプト履歴を検索し、
        /// 新しい順に並べた検索結果を返す。
        /// </summary>
        public IReadOnlyList<SearchResultRow> Search(SearchFilter filter)
        {
            // The map is built once per search, so each row's name lookup is a dictionary hit.
            // ToDictionary throws if two projects share an Id.
            var projectNames = _projectRepository.GetAll().ToDictionary(p => p.Id, p => p.Name);
            var result = new List<SearchResultRow>();

            if (filter.IncludeNotes)
            {
                var notes = _noteRepository.Search(filter);
                foreach (var note in notes)
                {
                    // A note with a null or whitespace title shows its plain-text body instead.
                    result.Add(new SearchResultRow
                    {
                        Type = SearchResultType.Note,
                        EntityId = note.Id,
                        ProjectId = note.ProjectId,
                        ProjectName = GetProjectName(projectNames, note.ProjectId),
                        Text = ConvertWideSpacesToHalf(string.IsNullOrWhiteSpace(note.Title) ? note.BodyPlainText : note.Title),
                        Date = note.UpdatedAt
                    });
                }
            }

            // Tag and attachment conditions are never passed to the prompt repository, so any such
            // condition turns prompt results off completely.
            bool noteOnlyFilter = (filter.TagIds != null && filter.TagIds.Count > 0) || filter.HasAttachments.HasValue;
            if (filter.IncludePrompts && !noteOnlyFilter)
            {
                var prompts = _promptHistoryRepository.Search(filter.ProjectId, filter.Keyword, filter.DateKind, filter.Date);
                foreach (var prompt in prompts)
                {
                    result.Add(new SearchResultRow
                    {
                        Type = SearchResultType.Prompt,
                        EntityId = prompt.Id,
                        ProjectId = prompt.ProjectId,
                        ProjectName = GetProjectName(projectNames, prompt.ProjectId),
                        Text = ConvertWideSpacesToHalf(prompt.PromptText),
                        Date = prompt.SentAt
                    });
                }
            }

            // OrderByDescending is a stable sort, so a note and a prompt with the same Date keep
            // their insertion order, with the note first.
            return result.OrderByDescending(r => r.Date).ToList();
        }

        private static string GetProjectName(Dictionary<Guid, string> projectNames, Guid projectId)
        {
            string name;
            // A project Id missing from the map yields an empty name rather than an exception.
            if (!projectNames.TryGetValue(projectId, out name))
            {
                return string.Empty;
            }
            return name;
        }

        /// <summary>
        /// Null input becomes an empty string.
        /// </summary>
        private static string ConvertWideSpacesToHalf(string text)
        {
            // Full-width spaces and line feeds become single spaces, and the text is then cut to
            // 40 characters. For example, a 50-character prompt returns its first 40 characters
            // plus "...", 43 characters in all.
            string converted = (text ?? string.Empty).Replace("　", " ").Replace("\n", " ");
            if (converted.Length > 40)
            {
                return converted.Substring(0, 40) + "...";
            }
            return converted;
        }
    }
}
