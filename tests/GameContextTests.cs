/*
 * Setting coin fires its key listener once, and the value survives a restart on the same data
 * folder.
 */
using Xunit;

public class GameContextTests
{
    [Fact]
    public void CoinIsKeptAcrossStartsAndItsListenerFires()
    {
        string dir = TestHost.Fresh();
        int heard = 0;
        GameContext.Instance.RegisterKeyListener("coin", (key, messages) => heard++);
        GameContext.Instance.coin = 345;
        Assert.Equal(1, heard);

        TestHost.Restart(dir);
        Assert.Equal(345, GameContext.Instance.coin);
    }
}
