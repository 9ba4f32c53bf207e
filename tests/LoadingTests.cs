using Xunit;

public class LoadingTests
{
    [Theory]
    [InlineData(1, "SelectMap")]
    [InlineData(2, "testSpine")]
    public void LoadingSceneRoutesByIndexNext(int indexNext, string next)
    {
        Play.Fresh();
        Loading.indexNext = indexNext;
        UnityEngine.Engine.LoadScene("LoadingScene");
        Play.Do("wait 0.1");
        Assert.Equal(next, UnityEngine.Engine.CurrentScene);
    }
}
