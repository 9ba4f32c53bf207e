/*
 * Checks small behaviours, mostly in the Samples scene: the Q-key robot burst, a button that rises
 * while pressed, and the land-chunk generator.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The samples and the small behaviours.
public class SampleTests
{
    [Fact]
    public void QBurstsTheRobotIntoItsPartsWhereItStood()
    {
        Play.Fresh("Samples");
        Play.Do("wait 0.1");
        Assert.Contains("OnGUI: [http://itween.pixelplacement.com]", Play.Do("texts"));
        // Q hides ControlExplosion and shows componentRobot at the robot's spot, (3, 1, 0).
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
        // touchDown lifts the pause button by 0.05, and touchUp puts it back, compared to three
        // decimals.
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
        // parentLandTide's children are the generated chunks.
        GameObject parent = Engine.Find("parentLandTide");
        // Each chunk, two or three pieces wide, starts where the one before it ends.
        void EndToEnd(int count)
        {
            // Chunks are sorted by x, so the check does not depend on child order.
            var chunks = parent.transform.Cast<Transform>().OrderBy(t => t.position.x).ToList();
            Assert.Equal(count, chunks.Count);
            Assert.Equal(0, chunks[0].position.x, 3);
            for (int i = 1; i < count; i++)
                Assert.Equal(chunks[i - 1].position.x + chunks[i - 1].GetComponent<InfoPrefabLand>().prefabWidth, chunks[i].position.x, 3);
        }
        EndToEnd(3);
        // Moving the camera to x = 10 makes the generator add two more chunks, 3 becoming 5.
        Engine.Find("Camera").transform.position = new Vector3(10, 0, -10);
        Play.Do("wait 0.1");
        EndToEnd(5);
    }
}
