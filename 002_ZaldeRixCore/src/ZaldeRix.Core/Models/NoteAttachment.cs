/*
 * Links a file to a note through NoteId, keeping its original name and stored location.
 */
using System;

namespace ZaldeRix.Core.Models
{
    public class NoteAttachment
    {
        public Guid Id { get; set; }
        public Guid NoteId { get; set; }
        public string FileName { get; set; }
        public string StoredPath { get; set; }
        public DateTime AddedAt { get; set; }
    }
}
