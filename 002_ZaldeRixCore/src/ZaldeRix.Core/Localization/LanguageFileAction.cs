/*
 * Choice of language file source; Keep is an alias with UseDisk's value.
 */
namespace ZaldeRix.Core.Localization
{
    public enum LanguageFileAction
    {
        UseDisk,
        RefreshFromMaster,
        Keep = UseDisk,
    }
}
