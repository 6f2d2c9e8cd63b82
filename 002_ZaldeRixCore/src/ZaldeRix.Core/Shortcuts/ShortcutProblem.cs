namespace ZaldeRix.Core.Shortcuts
{
    /// <summary>
    /// Why a combination cannot be used, as far as the validator can tell. The texts live at
    /// the screen that shows them, not here.
    /// </summary>
    public enum ShortcutProblem
    {
        None,
        /// <summary>Empty, or letter/digit without Ctrl or Alt, which would type a character.</summary>
        NeedsModifier,
        /// <summary>Ctrl+Alt with a letter or digit: on layouts with AltGr those type characters.</summary>
        AltGrCharacters,
        /// <summary>Plain Alt with a key that the system reserves for the window itself.</summary>
        SystemKey,
        /// <summary>Plain Ctrl with one of the standard editing keys that Windows Forms builds in on its own.</summary>
        ReservedByEditing,
        /// <summary>
        /// These aliases share the values above, so they compare equal. ToString of such a value
        /// may print either name.
        /// </summary>
        Reserved = ReservedByEditing,
        SystemReserved = SystemKey,
        AltGr = AltGrCharacters
    }
}
