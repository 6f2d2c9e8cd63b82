/*
 * Origin of a prompt, one value per sending action plus Scheduled.
 */
namespace ZaldeRix.Core.Models
{
    public enum PromptSource
    {
        Send,
        AttachFile,
        AttachLatestFile,
        SetAgent,
        CustomCommand,
        Restart,
        Scheduled,
    }
}
