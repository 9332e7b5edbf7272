using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene of its own, with fresh PlayerPrefs.</summary>
public abstract class SceneTest
{
    protected SceneTest(string scene = "Level01")
    {
        Host.Reset(scene);
        PlayerPrefs.DeleteAll();
        Random.InitState(7);
    }
}
