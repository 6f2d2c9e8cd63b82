/*
 * Holds user preferences as one mutable object. Every list property starts as a fresh instance, so
 * a newly constructed settings object has no null collections. Most strings and flags also carry
 * defaults.
 */
using System;
using System.Collections.Generic;

namespace ZaldeRix.Core.Models
{
    public class AppSettings
    {
        public string Style { get; set; } = "";
        public string Palette { get; set; } = "";
        public string Language { get; set; } = "en";
        /// <summary>
        /// This and CustomCommandsDirectoryPath default to null, not to an empty string like Style
        /// and Palette.
        /// </summary>
        public string WatchFolderPath { get; set; }
        public PromptHistoryFileCopyMode PromptHistoryFileCopyMode { get; set; }
        public bool DefaultSkipPermissions { get; set; }
        public bool EnableTerminalContextMenu { get; set; }
        public string CustomCommandsDirectoryPath { get; set; }
        public bool AlertOnTaskCompletion { get; set; }
        public bool AlertOnError { get; set; }
        public bool AlertOnWaitingForUser { get; set; }
        public List<Guid> RecentProjectIds { get; set; } = new List<Guid>();
        public bool SingleInstanceEnabled { get; set; } = true;
        /// <summary>
        /// Starts empty rather than copied from AgentModelEntry.Defaults.
        /// </summary>
        public List<AgentModelEntry> AgentModels { get; set; } = new List<AgentModelEntry>();
        public int BufferToFileThresholdChars { get; set; } = 2000;
        public bool HideAppWhileCapturingScreenshot { get; set; } = true;
        public List<ShortcutBinding> TerminalShortcuts { get; set; } = new List<ShortcutBinding>();
        public bool TerminalShortcutsInTerminalPane { get; set; } = true;
        public List<string> CompletedTours { get; set; } = new List<string>();
        public string WeatherApiKey { get; set; } = "";
        public string WeatherLocation { get; set; } = "";
        public bool UseMetricSystem { get; set; } = true;
        /// <summary>
        /// Defaults to three columns in this order. Each settings object gets its own list, so
        /// edits to one instance do not affect another.
        /// </summary>
        public List<string> FileExplorerColumns { get; set; } = new List<string>{"DateModified", "TypeName", "Size"};
        public int AlertThresholdSeconds { get; set; } = 30;
    }
}
