using System;

namespace com.mivenia.framework.gui.databinding.interfaces
{
    /// <summary>
    /// Callers of the two conversion methods must tell null (not found) from empty (empty input)
    /// and handle both cases.
    /// </summary>
    public interface IEnumWrapper
    {
        /// <summary>
        /// Destination Type of Text
        /// </summary>
        Type EnumType
        {
            get;
        }

        /// <summary>
        /// Array of Display Names
        /// starts with empty string
        /// </summary>
        string[] DisplayNames
        {
            // Index 0 is the empty entry, so three display names give an array of four entries.
            get;
        }

        /// <summary>
        /// starts without empty string
        /// </summary>
        string Text
        {
            get;
            set;
        }

        /// <summary>
        /// Display names are language dependent, so call this after a language switch.
        /// </summary>
        void ChangeLanguage();

        /// <summary>
        /// the current enum Value
        /// </summary>
        object EnumValue
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if the name is a valid enumName
        /// </summary>
        bool IsEnumNameFormat(string name);

        /// <summary>
        /// NULL if displayname not found
        /// Empty if displayname is empty
        /// </summary>
        /// <param name="displayname"></param>
        /// <returns></returns>
        string DisplayName2EnumString(string displayname);

        /// <summary>
        /// NUll if enumeration not found
        /// Empty if enumeration is emppty
        /// </summary>
        /// <param name="enumString"></param>
        /// <returns></returns>
        string EnumString2DisplayName(string enumString);
    }
}
