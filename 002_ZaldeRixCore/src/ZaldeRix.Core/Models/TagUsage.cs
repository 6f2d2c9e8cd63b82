/*
 * Pairs a tag's id and name with a note count.
 */
using System;

namespace ZaldeRix.Core.Models
{
    public class TagUsage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int NoteCount { get; set; }
    }
}
