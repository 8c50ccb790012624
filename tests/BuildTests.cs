using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Rules the jobs rest on that the build adds: the pool and the pad numbering.
/// </summary>
public class BuildTests
{
    public BuildTests()
    {
        Host.Reset();
    }

    [Fact]
    public void PoolHandsOutAFreeBirdThenNullOnceAllAreOut()
    {
        GameObject bird = new GameObject("Bird");
        bird.AddComponent<BallMove>();
        new GameObject("Body").AddComponent<Rigidbody>().transform.SetParent(bird.transform);
        Host.AddAsset("Bird", bird);
        ObjectPool pool = new GameObject("Pool").AddComponent<ObjectPool>();
        Host.Frame();

        int index = pool.CreatePool("Bird", 2);
        BallMove first = (BallMove)pool.GetObject(index);
        first.Fire(Vector3.zero, Vector3.zero);
        BallMove second = (BallMove)pool.GetObject(index);
        Assert.NotSame(first, second);
        second.Fire(Vector3.zero, Vector3.zero);
        Assert.Null(pool.GetObject(index));

        first.gameObject.SetActive(false);
        Assert.Same(first, pool.GetObject(index));
    }

    [Fact]
    public void PadZeroAnswersForAnyPad()
    {
        Host.Press("joystick 3 button 5");

        Assert.True(JoyInput.RightBumper(0));
        Assert.True(JoyInput.RightBumper(3));
        Assert.False(JoyInput.RightBumper(1));
        Assert.False(JoyInput.LeftBumper(0));
    }
}
