/*
 * Extension that writes a sequence to a text stream with a separator only between items.
 */
using System.Collections.Generic;
using com.mivenia.framework.common.streams.interfaces;

namespace com.mivenia.framework.common.strings.builder
{
    public static class Helper
    {
        public static void AppendJoinedStrings(this ITextStream builder, string seperator, IEnumerable<string> items)
        {
            using (var enumerator = items.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    var item = enumerator.Current;

                    // Each item is held back one step so the loop knows whether another follows
                    // before it writes the separator. Example: a, b, c with "," gives "a,b,c"; an
                    // empty sequence writes nothing.
                    while (enumerator.MoveNext())
                    {
                        builder.Append(item);
                        builder.Append(seperator);
                        item = enumerator.Current;
                    }

                    builder.Append(item);
                }
            }
        }
    }
}
