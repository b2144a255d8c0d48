// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
namespace com.mivenia.family.dialog.anwendungsdialog.person.relative
{
    /// <summary>
    /// Collects the keys used by the dialog that adds a relative. The Common_ keys carry no dialog
    /// name, while the Dialog_AddRelative_ keys carry the dialog's name followed by the element
    /// they belong to, such as a box, a label, a headline, a question or a button.
    /// </summary>
    public static class ResourceIds
    {
        /// <summary>
        /// Each member is a get-only property that returns a literal spelled exactly like the
        /// member's own name. Renaming a member does not change its string, so the name and the
        /// literal must be edited together to stay equal.
        /// </summary>
        public static string Common_Cancel => "Common_Cancel";
        public static string Common_CancelHint => "Common_CancelHint";
        /// <summary>
        /// Five relation kinds each have a Common_ key: Child, Friend, Parent, Partner and Sibling.
        /// Each also has a SelectionHeadline key and a SelectionQuestion key further down. Every
        /// kind except Child also has a SelectionButton key.
        /// </summary>
        public static string Common_Child => "Common_Child";
        public static string Common_Choose => "Common_Choose";
        public static string Common_Friend => "Common_Friend";
        /// <summary>
        /// Ok and Cancel each have a Hint key with the same stem.
        /// </summary>
        public static string Common_Ok => "Common_Ok";
        public static string Common_OkHint => "Common_OkHint";
        public static string Common_Parent => "Common_Parent";
        public static string Common_Partner => "Common_Partner";
        public static string Common_Sibling => "Common_Sibling";
        /// <summary>
        /// The box key has two tooltip keys, formed by adding a suffix to the box key: one suffix
        /// for adding a relative and one for removing one.
        /// </summary>
        public static string Dialog_AddRelative_AddedRelativeBox => "Dialog_AddRelative_AddedRelativeBox";
        public static string Dialog_AddRelative_AddedRelativeBox_AddRelativeTooltip => "Dialog_AddRelative_AddedRelativeBox_AddRelativeTooltip";
        public static string Dialog_AddRelative_AddedRelativeBox_RemoveRelativeTooltip => "Dialog_AddRelative_AddedRelativeBox_RemoveRelativeTooltip";
        public static string Dialog_AddRelative_AddedRelativeLabel => "Dialog_AddRelative_AddedRelativeLabel";
        public static string Dialog_AddRelative_ChildSelectionHeadline => "Dialog_AddRelative_ChildSelectionHeadline";
        public static string Dialog_AddRelative_ChildSelectionQuestion => "Dialog_AddRelative_ChildSelectionQuestion";
        public static string Dialog_AddRelative_FriendSelectionButton => "Dialog_AddRelative_FriendSelectionButton";
        public static string Dialog_AddRelative_FriendSelectionHeadline => "Dialog_AddRelative_FriendSelectionHeadline";
        public static string Dialog_AddRelative_FriendSelectionQuestion => "Dialog_AddRelative_FriendSelectionQuestion";
        /// <summary>
        /// Info has its own InfoHeadline key, which uses the same Headline suffix as the selection
        /// keys.
        /// </summary>
        public static string Dialog_AddRelative_Info => "Dialog_AddRelative_Info";
        public static string Dialog_AddRelative_InfoHeadline => "Dialog_AddRelative_InfoHeadline";
        public static string Dialog_AddRelative_ParentSelectionButton => "Dialog_AddRelative_ParentSelectionButton";
        public static string Dialog_AddRelative_ParentSelectionHeadline => "Dialog_AddRelative_ParentSelectionHeadline";
        public static string Dialog_AddRelative_ParentSelectionQuestion => "Dialog_AddRelative_ParentSelectionQuestion";
        public static string Dialog_AddRelative_PartnerSelectionButton => "Dialog_AddRelative_PartnerSelectionButton";
        public static string Dialog_AddRelative_PartnerSelectionHeadline => "Dialog_AddRelative_PartnerSelectionHeadline";
        public static string Dialog_AddRelative_PartnerSelectionQuestion => "Dialog_AddRelative_PartnerSelectionQuestion";
        public static string Dialog_AddRelative_RoleGroupBox => "Dialog_AddRelative_RoleGroupBox";
        public static string Dialog_AddRelative_SiblingSelectionButton => "Dialog_AddRelative_SiblingSelectionButton";
        public static string Dialog_AddRelative_SiblingSelectionHeadline => "Dialog_AddRelative_SiblingSelectionHeadline";
        public static string Dialog_AddRelative_SiblingSelectionQuestion => "Dialog_AddRelative_SiblingSelectionQuestion";
    }
}
