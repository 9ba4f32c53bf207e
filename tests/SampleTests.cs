using System.Linq;
using UnityEngine;
using Xunit;

// Job 22: the samples and the small behaviours.
public class SampleTests
{
    [Fact]
    public void QBurstsTheRobotIntoItsPartsWhereItStood()
    {
        Play.Fresh("Samples");
        Play.Do("wait 0.1");
        Assert.Contains("OnGUI: [http://itween.pixelplacement.com]", Play.Do("texts"));
        Play.Do("press Q");
        Assert.False(Engine.Find("ControlExplosion").activeSelf);
        GameObject parts = Engine.Find("componentRobot");
        Assert.True(parts.activeSelf);
        Assert.Equal(new Vector3(3, 1, 0), parts.transform.position);
        // The parts fly apart, then remove themselves and their holder.
        Play.Do("wait 3");
        Assert.Null(Engine.Find("componentRobot"));
    }

    [Fact]
    public void ButtonsLiftOnTouchAndLower()
    {
        Play.Level(1);
        Transform button = Engine.Find("btnPause").transform;
        float y = button.position.y;
        Play.Do("tap btnPause touchDown");
        Assert.Equal(y + 0.05f, button.position.y, 3);
        Play.Do("tap btnPause touchUp");
        Assert.Equal(y, button.position.y, 3);
    }

    [Fact]
    public void TheChunkGeneratorLaysChunksEndToEndAsTheCameraMoves()
    {
        Play.Fresh("Samples");
        Play.Do("wait 0.1");
        GameObject parent = Engine.Find("parentLandTide");
        float[] Starts() { return Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).position.x).OrderBy(x => x).ToArray(); }
        Assert.Equal(new[] { 0f, 4.021f, 8.042f }, Starts(), new Close());
        Engine.Find("Camera").transform.position = new Vector3(10, 0, -10);
        Play.Do("wait 0.1");
        Assert.Equal(new[] { 0f, 4.021f, 8.042f, 12.063f, 16.084f, 20.105f }, Starts(), new Close());
    }

    class Close : System.Collections.Generic.IEqualityComparer<float>
    {
        public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 0.01f; }
        public int GetHashCode(float f) { return 0; }
    }
}
