using UnityEngine;
using Xunit;

// The tests share the engine's one scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void StartShowsFullCounterAndLocksCursor()
    {
        var scene = Scene.Build();
        scene.Run("");
        Assert.Equal("8 / 8", scene.counter.text);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void ReloadLeftOnTheAssetIsClearedAndDropsOneRound()
    {
        var scene = Scene.Build();
        scene.gunData.reloading = true;
        scene.Run("");
        Assert.False(scene.gunData.reloading);
        Assert.Equal("7 / 8", scene.counter.text);
    }
}
