/*
 * Switches on one hazard through Enter's settings, places the player in or out of its way with
 * PutPlayer, and follows the hazard's phases, read from its mode field, with Until until it
 * removes itself or the player loses. Spawners are disabled once the first hazard appears, so only
 * that one is followed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class HazardTests
{
    [Fact]
    public void HoleWallCrossesTheArenaAndCrushesAPlayerOutsideTheHole()
    {
        // A wall of width 2 (preset1's) is thicker than the gap between the player's sensors.
        Enter("basicWallsWidth 2");
        // Wave 0 stands in the hole and must survive the wall; wave 1 stands on solid wall and
        // must be crushed.
        for (int wave = 0; wave < 2; wave++)
        {
            Until(() => Find("HoleWall(Clone)") != null, 8);
            Run("frames 1");
            var wall = Find("HoleWall(Clone)").GetComponent<holeObstacleScript>();
            Assert.Equal("Crushable", wall.startCube.tag);
            // With worldSize 20, startPoint 4 and holeSize 2, wave 0 gives 10 − 4 − 1 = 5, a point
            // in the hole, and wave 1 gives 10 − 2 = 8, a point on the wall.
            float across = wave == 0 ? wall.worldSize / 2 - wall.startPoint - wall.holeSize / 2 : wall.worldSize / 2 - wall.startPoint / 2f;
            Vector3 spot = wall.transform.position + wall.transform.forward * 8 + wall.transform.right * across;
            PutPlayer(spot.x, spot.z);
            if (wave == 0)
            {
                Until(() => wall == null, 5);
                Assert.False(Lost);
            }
            else
                Until(() => Lost, 3);
        }
    }

    [Fact]
    public void SpikeBombWarnsRisesTakesItsOrbThenSinksAndIsRemoved()
    {
        Enter("enableBasicWalls false", "enableSpikeBomb true");
        PutPlayer(9, 9);
        Until(() => Find("SpikeBomb(Clone)") != null, 5);
        Find("SpikeBombSpawner").GetComponent<SpikeBombController>().enabled = false;
        Run("frames 1");
        var bomb = Find("SpikeBomb(Clone)").GetComponent<SpikeBombScript>();
        var laser = bomb.laserRed.GetComponent<LineRenderer>();
        Assert.True(bomb.orb);

        Run("wait 1.5");
        Assert.Equal(10f, laser.GetPosition(0).y, 0);
        Assert.Equal(0f, laser.GetPosition(2).y);
        Run("wait 1.6");
        // By 3.1 seconds it has risen to 1.5 and lost its orb and its laser.
        Assert.Equal(1, bomb.mode);
        Assert.Equal(1.5f, bomb.transform.position.y);
        Assert.False(bomb.orb);
        Assert.True(bomb.laserRed.GetComponent<LineRenderer>() == null);
        Run("wait 3.2");
        // 3.2 seconds later it sinks, then removes itself, missing the player in the corner.
        Assert.Equal(2, bomb.mode);
        Until(() => bomb == null, 10);
        Assert.False(Lost);
    }

    [Fact]
    public void RisenSpikeBombDefeatsThePlayerOnIt()
    {
        Enter("enableBasicWalls false", "enableSpikeBomb true");
        Until(() => Find("SpikeBomb(Clone)") != null, 5);
        Vector3 at = Find("SpikeBomb(Clone)").transform.position;
        PutPlayer(at.x, at.z);
        // The player is safe at 2.5 seconds and lost within the next one, once the bomb rises.
        Run("wait 2.5");
        Assert.False(Lost);
        Until(() => Lost, 1);
    }

    [Fact]
    public void CrusherGrowsAcrossTheArenaThenShrinksAndIsRemoved()
    {
        // collisionsToggle false lets the crusher close on the player without a loss, so the full
        // sweep can be watched.
        Enter("enableBasicWalls false", "enableCrusher true", "collisionsToggle false");
        var crusher = StandOnFirstCrusherLine();
        Find("CrusherSpawner").GetComponent<crusherSpawnerController>().enabled = false;
        // axis 1 grows along z (index 2), any other along x (index 0).
        int axis = crusher.axis == 1 ? 2 : 0;
        Assert.Equal(10f, System.Math.Abs(crusher.topCube.transform.position[axis]), 3);
        Run("wait 3.8");
        Assert.Equal(1, crusher.mode);
        // By 3.8 seconds the crusher is closing and spans nearly the full 20 of the arena.
        Assert.InRange(crusher.topCube.transform.localScale[axis], 19.5f, 20f);
        var sensors = crusher.axis == 1 ? new[] { "SensorPosZ", "SensorNegZ" } : new[] { "SensorPosX", "SensorNegX" };
        // Both side sensors along that axis are hit, with no loss.
        Assert.All(sensors, s => Assert.True(Find(s).GetComponent<PlayerSensorScript>().hit));
        Assert.False(Lost);

        Run("wait 1.4");
        Assert.Equal(2, crusher.mode);
        Assert.InRange(crusher.topCube.transform.localScale[axis], 1f, 2f);
        Until(() => crusher == null, 1);
    }

    [Fact]
    public void CrusherDefeatsAPlayerOnItsLine()
    {
        Enter("enableBasicWalls false", "enableCrusher true");
        StandOnFirstCrusherLine();
        Run("wait 2");
        Assert.False(Lost);
        Until(() => Lost, 2);
    }

    static crusherScript StandOnFirstCrusherLine()
    {
        Until(() => Find("Crusher(Clone)") != null, 3);
        Run("frames 1");
        var crusher = Find("Crusher(Clone)").GetComponent<crusherScript>();
        // Stands the player at currPos on the axis the crusher does not grow along, at 0 on the
        // other.
        PutPlayer(crusher.axis == 1 ? crusher.currPos : 0, crusher.axis == 1 ? 0 : crusher.currPos);
        return crusher;
    }

    [Fact]
    public void BouldersFallWithIndicatorsLandGrowFlatRiseAndAreRemoved()
    {
        Enter("enableBasicWalls false", "enableGrowBomb true");
        var boulders = FirstBoulders();
        var marks = Engine.Live<DropIndicatorScript>().ToList();
        Assert.Equal(6, boulders.Count);
        Assert.Equal(6, marks.Count);
        Assert.All(marks, m => Assert.Equal(new Vector3(m.boulder.transform.position.x, 0, m.boulder.transform.position.z).ToString(), m.transform.position.ToString()));
        Assert.Equal(boulders.Select(b => b.gameObject), marks.Select(m => m.boulder));
        // The player goes to the corner away from the first boulder's quadrant.
        PutPlayer(boulders[0].transform.position.x > 0 ? -9 : 9, boulders[0].transform.position.z > 0 ? -9 : 9);

        Until(() => boulders.All(b => b.meshCol != null), 3);
        // Landed boulders rest at height 1 or more, with no Rigidbody and a trigger mesh collider.
        Assert.All(boulders, b => Assert.True(b.transform.position.y > 0.999f && b.GetComponent<Rigidbody>() == null && b.meshCol.isTrigger));
        Until(() => boulders.All(b => b.mode == 1), 3);
        Run("wait 1.5");
        Assert.All(boulders, b => Assert.True(b.transform.localScale.x > 2 * b.transform.localScale.y));
        Until(() => boulders.All(b => b.mode == 2), 2);
        Until(() => boulders.All(b => b == null), 3);
        Assert.False(Lost);
    }

    [Fact]
    public void GrowingBoulderDefeatsThePlayerItReaches()
    {
        Enter("enableBasicWalls false", "enableGrowBomb true");
        var boulder = FirstBoulders()[0];
        Until(() => boulder.meshCol != null, 3);
        // 1.2 units from the centre is clear at first and reached once the boulder grows.
        PutPlayer(boulder.transform.position.x + 1.2f, boulder.transform.position.z);
        Until(() => boulder.mode == 1, 4);
        Assert.False(Lost);
        Until(() => Lost, 1);
    }

    static List<growBombScript> FirstBoulders()
    {
        Until(() => Find("Boulder(Clone)") != null, 3);
        Find("BoulderSpawner").GetComponent<BoulderSpawnerScript>().enabled = false;
        return Engine.Live<growBombScript>().ToList();
    }

    [Fact]
    public void SteppedOnTileDropsThePlayerAndReturns()
    {
        Enter("enableBasicWalls false", "enableFallingTiles true");
        Run("wait 0.5");
        var tile = Find("Ground").transform.Cast<Transform>().Single(t => t.position.x == 0 && t.position.z == 0);
        Assert.Equal("TileFalling", tile.GetComponent<MeshRenderer>().sharedMaterial.name);
        Assert.False(tile.GetComponent<BoxCollider>().isTrigger);

        Until(() => tile.GetComponent<BoxCollider>().isTrigger, 1.5f);
        Assert.False(tile.GetComponent<MeshRenderer>().enabled);
        Run("frames 10");
        // Once the tile turns to a trigger and hides, the player falls through it within ten
        // frames.
        Assert.True(Player.position.y < 1);

        Player.GetComponent<PlayerController>().enabled = false;
        // The tile stays open 2.2 seconds more and is back 0.2 after that: solid, visible and
        // plain.
        Run("wait 2.2");
        Assert.True(tile.GetComponent<BoxCollider>().isTrigger);
        Run("wait 0.2");
        Assert.False(tile.GetComponent<BoxCollider>().isTrigger);
        Assert.True(tile.GetComponent<MeshRenderer>().enabled);
        Assert.Equal("Tile", tile.GetComponent<MeshRenderer>().sharedMaterial.name);
    }
}
