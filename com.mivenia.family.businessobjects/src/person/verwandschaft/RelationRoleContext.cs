namespace com.mivenia.family.businessobjects.person.verwandschaft
{
    /// <summary>
    /// signals the relevant form of relation
    /// </summary>
    public enum RelationRoleContext
    {
        /// <summary>
        /// Explicit values; keep them stable if they are stored.
        /// </summary>
        Normal = 0,

        Halb = 1,

        Stief = 2
    }
}
