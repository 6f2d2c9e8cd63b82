namespace ZaldeRix.Core.Shortcuts
{
    /// <summary>
    /// Screenshot, SkipPermissions and SchedulePrompt have no matching PromptSource value.
    /// </summary>
    public enum EnhancedTerminalAction
    {
        Send,
        AttachFile,
        AttachLatestFile,
        Screenshot,
        Restart,
        SetAgent,
        SkipPermissions,
        CustomCommand,
        SchedulePrompt,
    }
}
