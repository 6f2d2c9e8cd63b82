/*
 * Problem categories for a shortcut key combination, with None first.
 */
namespace ZaldeRix.Core.Shortcuts
{
    public enum ShortcutProblem
    {
        None,
        NeedsModifier,
        ReservedByEditing,
        SystemKey,
        AltGrCharacters,
    }
}
