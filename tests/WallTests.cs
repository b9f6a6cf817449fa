/*
 * Checks that, after one engine frame, WallController places the four wall colliders so their
 * inner faces lie on the edges of a square arena whose side is the "worldSize" setting.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WallTests
{
    [Fact]
    public void WallsMeetTheArenaEdges()
    {
        Engine.Reset();
        // A world size of 20 gives a half-width of 10, so each edge is expected at ±10.
        new GameObject("Settings").AddComponent<SettingsScript>().Vars["worldSize"] = 20f;
        var walls = new GameObject("Walls").AddComponent<WallController>();
        Collider Wall(string name)
        {
            var wall = new GameObject(name);
            wall.transform.parent = walls.transform;
            return wall.AddComponent<BoxCollider>();
        }
        Collider top = Wall("WallTop"), bottom = Wall("WallBottom"), left = Wall("WallLeft"), right = Wall("WallRight");
        walls.wallTop = top.gameObject;
        walls.wallBottom = bottom.gameObject;
        walls.wallLeft = left.gameObject;
        walls.wallRight = right.gameObject;

        Engine.Frame();

        // Each wall's inner face is checked to 3 decimal places.
        Assert.Equal(10f, top.bounds.min.z, 3);
        Assert.Equal(-10f, bottom.bounds.max.z, 3);
        Assert.Equal(-10f, left.bounds.max.x, 3);
        Assert.Equal(10f, right.bounds.min.x, 3);
    }
}
