/*
 * Checks how a SimpleStateExpression combines SimpleStates. It recomputes its value whenever one
 * of its states changes, and it raises StateChanged only when the combined value actually flips.
 * Its terms are applied strictly left to right, with no operator precedence. It stays silent until
 * every state has been given a value.
 */
using System.Collections.Generic;
using com.mivenia.framework.states;
using Xunit;

namespace com.mivenia.tests.framework
{
    public class StateExpressionTests
    {
        [Fact]
        public void ExpressionFollowsItsStates()
        {
            var geaendert = new SimpleState(false, "geaendert");
            var gesperrt = new SimpleState(false, "gesperrt");
            var speichern = new SimpleStateExpression(geaendert, "speichern");
            speichern.AndNot(gesperrt);
            var gemeldet = new List<bool>();
            speichern.StateChanged += (s, e) => gemeldet.Add(speichern.IsEnabled);

            // Trace: speichern is geaendert and not gesperrt, which starts false. The four calls
            // give true, then false, then no change (gesperrt is already true, so nothing is
            // raised), then true again. That makes three reports.
            geaendert.SetEnabled(true);
            gesperrt.SetEnabled(true);
            gesperrt.SetEnabled(true);
            gesperrt.SetEnabled(false);

            Assert.Equal(new[] { true, false, true }, gemeldet);
            Assert.True(speichern.IsEnabled);
        }

        [Fact]
        public void TermsAreCombinedLeftToRight()
        {
            var a = new SimpleState(true, "a");
            var b = new SimpleState(false, "b");
            var c = new SimpleState(false, "c");
            var ausdruck = new SimpleStateExpression(a, "a or b and c");
            // Left to right this is (a or b) and c, so true and false gives false. If "and" bound
            // tighter, a or (b and c) would have been true.
            ausdruck.Or(b);
            ausdruck.And(c);
            Assert.False(ausdruck.IsEnabled);

            // The true argument negates a, as the asserts bear out. Not a is false; xor b (false)
            // is false; xor not c (true) is true. Once b is true, the result turns false.
            var x = new SimpleStateExpression(a, true, "not a xor b xor not c");
            x.Xor(b);
            x.XorNot(c);
            Assert.True(x.IsEnabled);
            b.SetEnabled(true);
            Assert.False(x.IsEnabled);
        }

        [Fact]
        public void ExpressionWaitsForAllStatesAndPassesTheReasonOn()
        {
            var a = new SimpleState(true, "a");
            // Created without a value, b stays unset, so the expression counts as not initialized.
            var b = new SimpleState("b");
            var ausdruck = new SimpleStateExpression(a, "a or b");
            ausdruck.Or(b);
            var gemeldet = new List<object>();
            ausdruck.StateChanged += (s, e) => gemeldet.Add(ausdruck.ChangeReason);

            a.SetEnabled(false);
            Assert.False(ausdruck.IsInitialized);
            Assert.Empty(gemeldet);

            // Setting the last unset state initializes the expression and raises StateChanged
            // once, carrying b's reason.
            b.SetEnabled(false, "Grund");
            Assert.True(ausdruck.IsInitialized);
            a.SetEnabled(true, "zweiter");

            // nothing is reported before every state is set; each report carries the reason of the state that changed
            Assert.Equal(new object[] { "Grund", "zweiter" }, gemeldet);
            // Once the handlers have run, ChangeReason is cleared again.
            Assert.Null(ausdruck.ChangeReason);
        }
    }
}
