using System;
using com.mivenia.family.businessobjects.common;

namespace com.mivenia.family.businessobjects.interfaces
{
    /// <summary>
    /// Object with a fixed identity whose state can be saved and put back through a snapshot.
    /// </summary>
    public interface IRelatable
    {
        /// <summary>
        ///     Readonly id
        /// </summary>
        Guid Id { get; }

        /// <summary>
        ///     Create the presistent GUI snapshot from readable properties
        /// </summary>
        /// <returns>snapshot obj</returns>
        BoSnapshot CreateSnapshot();

        /// <summary>
        ///     Restore properties from snapshot
        /// </summary>
        /// <param name="snapshot">source to restore from</param>
        void RestoreFromSnapshot(BoSnapshot snapshot);
    }
}
