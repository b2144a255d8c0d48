using Xunit;

namespace com.mivenia.tests.framework
{
    public class EncrypterTests
    {
        [Fact]
        public void Placeholder() { }
    }
}
