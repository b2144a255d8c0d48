/*
 * Declares a composite state built by combining other states with And, Or and Xor, each with a
 * form that inverts the added state.
 */
namespace com.mivenia.framework.states{
    public interface IStateExpression : IState{
        void And(IState state);

        void AndNot(IState state);

        void And(IState state, bool invert);

        void Or(IState state);

        void OrNot(IState state);

        void Or(IState state, bool invert);

        void Xor(IState state);

        void XorNot(IState state);

        void Xor(IState state, bool invert);
    }
}
