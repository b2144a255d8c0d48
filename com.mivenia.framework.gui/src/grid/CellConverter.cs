using System;

namespace com.mivenia.framework.gui.grid
{
    /// <summary>
    /// Turns the value of the grid column bound to Name into the value an entity is built from.
    /// </summary>
    public class CellConverter
    {
        public CellConverter(string name, Func<object, object> convert)
        {
            Name = name;
            Convert = convert;
        }

        /// <summary>
        /// The DataPropertyName of the column, compared without regard to case.
        /// </summary>
        public string Name { get; }

        public Func<object, object> Convert { get; }
    }
}
