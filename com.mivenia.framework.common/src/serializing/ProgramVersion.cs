/*
 * A version attribute named "familyVersion" whose default value is the program's family version.
 * It also offers a check of whether a file of a given version can be read by this program.
 */
namespace com.mivenia.framework.common.serializing
{
    using System;
    using System.Collections.Generic;

    public class ProgramVersion : VersionAttribute
    {
        public ProgramVersion() : base(FamilyVersion, null)
        {
        }

        public ProgramVersion(Action<int[]> setValue) : base(FamilyVersion, setValue)
        {
        }

        public ProgramVersion(int[] elements) : base(elements)
        {
        }

        #region VersionAttributes Members

        public override string Name
        {
            get { return "familyVersion"; }
        }

        #endregion

        /// <summary>
        /// Used only by IsCompatible to turn a table entry into a comparable version.
        /// </summary>
        private ProgramVersion(string fileVersion) : base(fileVersion, null)
        {
        }

        private const string FamilyVersion = "11.0";
        private const string FamilyVersionQualifier = "";

        public string DetailVersion
        {
            get
            {
                // With an empty qualifier, as here, the family version alone is returned.
                if (string.IsNullOrEmpty(FamilyVersionQualifier)) return FamilyVersion;
                var build = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.MinorRevision.ToString(System.Globalization.CultureInfo.InvariantCulture);
                return FamilyVersion + "   (" + build + ")";
            }
        }

        public bool IsCompatible(ProgramVersion fileVersion)
        {
            var cmp = CompareTo(fileVersion);
            if (cmp == 0) return true;
            if (cmp < 0) return false;
            // A program newer than the file accepts it only when its own version has an entry in
            // FileCompatibilities and the file is at least that entry; e.g. a program at "9.0"
            // checks the file against "8.999".
            string entryVersion;
            if (!FileCompatibilities.TryGetValue(Value, out entryVersion)) return false;
            return fileVersion >= new ProgramVersion(entryVersion);
        }

        private static readonly IDictionary<string, string> FileCompatibilities = new Dictionary<string, string> {{"8.157", "8.153"}, {"9.0", "8.999"}};
    }
}
