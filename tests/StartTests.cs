/*
 * Runs Program.Run on a fresh data path, then expects scene 1 active, 530 coins, points "1000" and
 * saved progress 1.
 */
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartRunsFromTheLogoThroughTheFirstLevel()
    {
        var (coins, points) = Program.Run(Host.NewDataPath(), _ => { });
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(530, coins);
        Assert.Equal("1000", points);
        Assert.Equal(1, PlayerPrefs.GetInt("progress"));
    }
}
