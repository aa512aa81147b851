using Torsano.Elan.INexusLayer;
using Xunit;

namespace Nexus.Tests
{
    /// <summary>The remote-test host's plug-in, INexus, as the host calls it.</summary>
    public class INexusTests
    {
        [Fact]
        public void GetErrorBeforeAnyErrorAnswers0()
        {
            Assert.Equal(0, new INexus().GetError(""));
        }
    }
}
