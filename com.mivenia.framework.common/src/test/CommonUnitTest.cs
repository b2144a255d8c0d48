/*
 * Base for tests that arrange and act in the constructor: Arrange, empty by default, then Act.
 * Both run before a derived constructor's body, so they cannot use fields set in that body.
 */
namespace com.mivenia.framework.common.test
{
    // ReSharper disable InconsistentNaming
    public abstract class CommonUnitTest
    {
        protected CommonUnitTest()
        {
            ArrangeAndAct();
        }

        protected abstract void Act();

        private void ArrangeAndAct()
        {
            Arrange();
            Act();
        }

        protected virtual void Arrange()
        {
        }
    }

    // ReSharper restore InconsistentNaming

}
