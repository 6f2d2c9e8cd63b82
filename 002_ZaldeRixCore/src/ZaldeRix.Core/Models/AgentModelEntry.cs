/*
 * Pairs a display label with the command text sent for that entry, and offers a shared list of
 * four default entries.
 */
using System.Collections.Generic;

namespace ZaldeRix.Core.Models
{
    public class AgentModelEntry
    {
        public string Label { get; set; }
        public string Command { get; set; }

        /// <summary>
        /// Built once and exposed as IReadOnlyList, so the list cannot be resized, but each entry's
        /// setters stay writable.
        /// </summary>
        public static IReadOnlyList<AgentModelEntry> Defaults { get; } = new List<AgentModelEntry>
        {
            new AgentModelEntry { Label = "Haiku",  Command = "/model haiku"  },
            new AgentModelEntry { Label = "Sonnet", Command = "/model sonnet" },
            new AgentModelEntry { Label = "Opus",   Command = "/model opus"   },
            new AgentModelEntry { Label = "Fable",  Command = "/model fable"  }
        };
    }
}
