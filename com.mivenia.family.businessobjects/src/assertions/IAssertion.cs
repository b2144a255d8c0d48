namespace com.mivenia.family.businessobjects.assertions
{
    /// <summary>
    /// Generic interface for assertations
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IAssertion<T>
        where T : class
    {
        /// <summary>
        /// Unique name of the assertion
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Asserts the object if needed
        /// </summary>
        /// <param name="objectToAssert">the object to check</param>
        void Assert(T objectToAssert);
    }
}
