/*
 * Keeps a static stack of partner contexts so that nested marrying or divorcing operations can
 * share a divorced flag, a date and an implicit flag. Create pushes a context intended for a using
 * block. The getters search from the top for the nearest context that has set the value, and the
 * setters write only to the top one. With nested using blocks, inner values hide outer ones until
 * the inner context is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.person.ereignis;

namespace com.mivenia.family.businessobjects.person.verwandschaft.partner
{
    /// <summary>
    /// Contextinformation for marrying or divorce. Are held on the 'stack' because marrying and divorce can be
    /// nested.
    /// </summary>
    public class PartnerContext : IDisposable
    {
        private static readonly IList<PartnerContext> Stack = new List<PartnerContext>();

        public static PartnerContext Create()
        {
            var ret = new PartnerContext();
            Stack.Add(ret);

            return ret;
        }

        /// <summary>
        /// Pops the top context no matter which instance is disposed, so contexts must be disposed
        /// in reverse order of creation; an empty stack is left unchanged.
        /// </summary>
        public void Dispose()
        {
            if (Stack.Any())
                Stack.RemoveAt(Stack.Count-1);
        }

        /// <summary>
        /// Example: an outer context set to true with an inner context that never set the flag
        /// gives true; if the inner context sets false, the result is false until it is disposed.
        /// With no context holding a value, the result is false.
        /// </summary>
        public static bool IsDivorced()
        {
            var last = Stack.LastOrDefault(c => c._divorced.HasValue);
            return last!= null && last._divorced.HasValue && last._divorced.Value;
        }

        /// <summary>
        /// Does nothing when no context is open; the same holds for SetDate and SetImplicit.
        /// </summary>
        public static void SetDivorced(bool isDivorced)
        {
            if (Stack.Any())
                Stack.Last()._divorced = isDivorced;

        }

        /// <summary>
        /// Falls back to EventTime.Empty when no open context has a date.
        /// </summary>
        public static IEventTime GetDate()
        {
            var last = Stack.LastOrDefault(c => c._date != null);
            return last == null || last._date == null ? EventTime.Empty : last._date;
        }

        public static void SetDate(IEventTime date)
        {
            if (Stack.Any())
                Stack.Last()._date = date;
        }

        public static bool IsImplicit()
        {
            var last = Stack.LastOrDefault(c => c._implicit.HasValue);
            return last != null && last._implicit.HasValue && last._implicit.Value;
        }

        public static void SetImplicit(bool isImplicit)
        {
            if (Stack.Any())
                Stack.Last()._implicit = isImplicit;
        }

        //--------------------- contextual informations -------------------------
        private bool? _divorced;
        /// <summary>
        /// Null means unset, so the getters look further down the stack.
        /// </summary>
        private IEventTime _date;
        private bool? _implicit;
    }
}
