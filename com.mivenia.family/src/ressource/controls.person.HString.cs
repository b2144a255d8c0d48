// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
using System.Collections.Generic;

namespace com.mivenia.family.controls.person
{
    public static class HString
    {
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "CtlPersonSelect.ToolTips.SelectFromList", "Person aus der Liste wählen" },
            { "DlgPersMerge.Params.BtnPersonFromList.Name", "BtnPersonFromList" },
            { "DlgPersMerge.Params.TxtName.Name", "TxtName" },
            { "DlgPersMerge.Params.Name", "PersonSelectControl" }
        };

        /// <summary>The text for the key; an unknown key is given back as it is.</summary>
        public static string Get(string key) => Texts.TryGetValue(key, out string text) ? text : key;
    }
}
