using System.Collections.Generic;

namespace com.mivenia.family.businessobjects.common
{
    /// <summary>
    /// Interface for mapping removing of items list
    /// </summary>
    public interface IObjectIdentity
    {
        /// <summary>
        /// list of changing properties
        /// </summary>
        IEnumerable<string> ChangingProperties { get; }
    }
}
