/*
 * Pairs a localisation code with an English message for each way an edit of the project tree can
 * fail: empty names, vanished targets, a group made its own ancestor, sibling name clashes and no
 * free name left. Being const, the values are compiled into every calling assembly, so a change
 * here reaches those assemblies only after they are rebuilt.
 */
namespace ZaldeRix.Core.Localization
{
    /// <summary>
    /// The errors of the project tree: each <c>...Title</c> is the localisation code of the
    /// error, each <c>...Message</c> its English format.
    /// </summary>
    public static class LocalizationStrings
    {
        /// <summary>Which of the two empty-name errors to raise (compared, not shown).</summary>
        public const string ValidationGroupNameEmpty = "GroupNameEmpty";
        /// <summary>
        /// The project counterpart of the discriminator above; the two values must stay distinct
        /// for the comparison to tell the errors apart.
        /// </summary>
        public const string ValidationProjectNameEmpty = "ProjectNameEmpty";

        public const string ValidationGroupNameEmptyTitle = "ProjectManager.err.GroupNameEmpty";
        /// <summary>
        /// Only the group-name error has a parameter name; the project error defines none.
        /// </summary>
        public const string ValidationGroupNameEmptyParamName = "name";
        public const string ValidationGroupNameEmptyMessage = "The group needs a name.";

        public const string ValidationProjectNameEmptyTitle = "ProjectManager.err.ProjectNameEmpty";
        public const string ValidationProjectNameEmptyMessage = "The project needs a name.";

        public const string ValidationTargetGroupNotFoundTitle = "ProjectManager.err.GroupNotFound";
        public const string ValidationTargetGroupNotFoundMessage = "The group no longer exists.";

        public const string ValidationTargetProjectNotFoundTitle = "ProjectManager.err.ProjectNotFound";
        public const string ValidationTargetProjectNotFoundMessage = "The project no longer exists.";

        public const string ValidationTargetParentMissingTitle = "ProjectManager.err.ParentMissing";
        public const string ValidationTargetParentMissingMessage = "The parent group no longer exists.";

        public const string ValidationGroupCircularTitle = "ProjectManager.err.GroupCircular";
        public const string ValidationGroupCircularMessage = "A group can't be its own parent.";

        public const string ValidationGroupMoveToDescendantTitle = "ProjectManager.err.MoveToDescendant";
        public const string ValidationGroupMoveToDescendantMessage = "A group can't be moved into one of its own subgroups.";

        public const string ValidationSiblingNameDuplicateTitle = "ProjectManager.err.NameTaken";
        /// <summary>
        /// {0} is a composite-format slot: with the name Docs, string.Format yields Another item in
        /// this group is already named "Docs".
        /// </summary>
        public const string ValidationSiblingNameDuplicateMessage = "Another item in this group is already named \"{0}\".";

        public const string ValidationSuggestNameExhaustedTitle = "ProjectManager.err.NoFreeName";
        public const string ValidationSuggestNameExhaustedMessage = "No free name could be found for \"{0}\".";
    }
}
