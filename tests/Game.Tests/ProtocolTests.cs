using ConchScript;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void LoadFactoryCountsWhatIsLeftAfterASeek()
    {
        var f = new LoadFactory(new byte[10], 10);
        f.Seek(4);
        Assert.Equal(6u, f.GetRemain());
    }
}
