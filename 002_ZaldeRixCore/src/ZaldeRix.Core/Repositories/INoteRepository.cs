/*
 * Persists notes per project together with their tag links and file attachments, and searches them
 * with a SearchFilter.
 */
using System;
using System.Collections.Generic;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Search;

namespace ZaldeRix.Core.Repositories
{
    public interface INoteRepository
    {
        Note GetById(Guid id);
        IReadOnlyList<Note> GetByProjectId(Guid projectId);
        void Insert(Note note);
        void Update(Note note);
        void Delete(Guid id);
        IReadOnlyList<Guid> GetTagIds(Guid noteId);
        /// <summary>
        /// Takes the complete new tag id set for the note rather than additions.
        /// </summary>
        void ReplaceTags(Guid noteId, IEnumerable<Guid> tagIds);
        IReadOnlyList<NoteAttachment> GetAttachments(Guid noteId);
        void AddAttachment(NoteAttachment attachment);
        void RemoveAttachment(Guid attachmentId);
        IReadOnlyList<Note> Search(SearchFilter filter);
        /// <summary>
        /// Returns the folder path used for this note's attachment files.
        /// </summary>
        string GetAttachmentsFolder(Guid noteId);
    }
}
