using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.person.family
{
    /// <summary>
    /// Reports each distinct child/parents combination once to the callback, labelled with a couple
    /// name.
    /// </summary>
    public class FamilyBuilder
    {
        private readonly Action<string, IPerson> _defineFamily;
        private readonly HashSet<string> _knownFamilies = new HashSet<string>();

        public FamilyBuilder(Action<string, IPerson> defineFamily)
        {
            _defineFamily = defineFamily;
        }

        public void Add(IPerson child, IPerson mother, IPerson father)
        {
            // Children with only one known parent produce no family.
            if (mother == null || father == null)
            {
                return;
            }

            // Mother and father swap places only when the mother is not female and the father is;
            // both lines must use the same test so the two slots never end up holding the same person.
            var maleParent = mother.IsFemale() || father.IsNoFemale() ? father : mother;
            var femaleParent = mother.IsFemale() || father.IsNoFemale() ? mother : father;
            // " oo " marks parents recorded as married, " ~ " an unmarried couple.
            var splitter = mother.Marriages.Any(m => m.Husband == father) ? " oo " : " ~ ";

            // The key includes the child, so the same couple is reported again for every different
            // child.
            if (_knownFamilies.Add(child.Name + "#" + maleParent.Name + "#" + femaleParent.Name))
            {
                _defineFamily(maleParent.Name + splitter + femaleParent.Name, child);
            }
        }
    }
}
