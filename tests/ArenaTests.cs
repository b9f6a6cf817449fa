/*
 * Enters the game scene and checks what it builds and how it plays: floor and walls, ground
 * settings, movement and camera, jump charges and their bars, teleport and scene keys, and both
 * scoring modes. Each test starts from Enter, given name and value strings for settings that
 * differ, then steps frames or seconds with Run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class ArenaTests
{
    [Fact]
    public void PlayBuildsTheFloorAndWallsAndTheTimerStartsOnLanding()
    {
        Enter();
        Run("frames 1");
        Assert.Equal("sss", SceneManager.GetActiveScene().name);
        var tiles = Find("Ground").transform.Cast<Transform>().ToList();
        Assert.Equal(49, tiles.Count);
        // Seven x positions three apart, the default tileSize, centred on 0.
        Assert.Equal(new float[] { -9, -6, -3, 0, 3, 6, 9 }, tiles.Select(t => t.position.x).Distinct().OrderBy(x => x));
        // The walls' inner faces sit at ±10, half the default worldSize of 20.
        Assert.Equal(10f, Find("WallTop").GetComponent<Collider>().bounds.min.z, 3);
        Assert.Equal(-10f, Find("WallLeft").GetComponent<Collider>().bounds.max.x, 3);

        Run("wait 1");
        Assert.Equal(1.5f, Player.position.y);
        // Less than the full second is allowed because the timer starts on landing, not on entry.
        Assert.InRange(Find("Score").GetComponent<ScoreController>().rawScore, 0.7f, 1f);
    }

    [Fact]
    public void GroundSettingsTurnTheFloorOrLeaveOnlyTheDiamond()
    {
        Enter("groundRotSpeed 10");
        Run("wait 1");
        Assert.Equal(10f, Find("Ground").transform.eulerAngles.y, 0);

        Enter("groundMode 1");
        Run("wait 1");
        // Mode 1 builds no tiles; the diamond sits at the origin and the player lands lower, at
        // 1.1.
        Assert.Equal(0, Find("Ground").transform.childCount);
        Assert.Equal(Vector3.zero, Find("SideHoleGround").transform.position);
        Assert.Equal(1.1f, Player.position.y, 3);
    }

    [Fact]
    public void PlayerWalksAlongItsFacingTurnsWithTheMouseAndTheCameraFollows()
    {
        Enter();
        Run("wait 0.5", "axis Mouse X 45", "frames 1", "axis Mouse X 0");
        // One frame of Mouse X 45 turns the player to a yaw of 90, facing +x.
        Assert.Equal(90f, Player.eulerAngles.y, 2);

        Run("axis Vertical 1", "wait 0.5", "axis Vertical 0");
        Assert.Equal(6.5f, Player.position.x, 2);
        Assert.Equal(0f, Player.position.z, 3);
        // The camera sits at this offset from the player, turned by pitch 70 and the player's yaw.
        Vector3 behind = Player.position - Quaternion.Euler(70, 90, 0) * new Vector3(0, 20, 24);
        Assert.Equal(0f, (Find("Main Camera").transform.position - behind).magnitude, 3);

        Run("axis Mouse Y 20", "frames 3");
        // Positive Mouse Y lowers the pitch; 340 is −20 as eulerAngles reports it.
        Assert.Equal(340f, Find("Pivot").transform.eulerAngles.x, 2);
        Run("axis Mouse Y -10", "frames 6");
        // At the rate shown above, six frames would reach at least 70, so the pitch stops at a
        // limit of 60.
        Assert.Equal(60f, Find("Pivot").transform.eulerAngles.x, 2);
    }

    [Fact]
    public void JumpsRechargeOneASecondAndTheBarsShowThem()
    {
        Enter();
        var player = Player.GetComponent<PlayerController>();
        // None are held half a second in, one more each second up to three, and a further second
        // leaves three, the cap.
        for (int held = 0; held <= 3; held++)
        {
            Run(held == 0 ? "wait 0.5" : "wait 1");
            Assert.Equal(held, player.currNumJumps);
        }
        Run("wait 1");
        Assert.Equal(3, player.currNumJumps);
        Assert.Equal(5f, Find("barBottom3").transform.localScale.x);

        Run("key Space", "frames 3");
        Assert.Equal(2, player.currNumJumps);
        Assert.True(Player.position.y > 1.5f);

        Run("wait 1");
        float partial = Find("barBottom3").transform.localScale.x;
        // A second later the spent bar is partly refilled and shown in the charging material,
        // while the next bar stays full and ready.
        Assert.InRange(partial, 0.1f, 4.9f);
        Assert.Equal("JumpCharging", Find("barBottom3").GetComponent<MeshRenderer>().material.name);
        Assert.Equal("JumpReady", Find("barBottom2").GetComponent<MeshRenderer>().material.name);
        Assert.Equal(5f, Find("barBottom2").transform.localScale.x);
    }

    [Fact]
    public void HoldingFShowsTheTargetAndReleasingTeleportsThenRAndOLeave()
    {
        Enter();
        Run("wait 0.5", "hold F", "frames 2");
        var hover = Find("HoverCube");
        Assert.True(hover.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(0f, (hover.transform.position - new Vector3(0, 1.5f, 5)).magnitude, 3);

        Run("release F", "frames 2");
        Assert.Equal(0f, (Player.position - new Vector3(0, 1.5f, 5)).magnitude, 3);
        Assert.False(hover.GetComponent<MeshRenderer>().enabled);

        var before = Player.gameObject;
        Run("key R", "frames 2");
        Assert.Equal("sss", SceneManager.GetActiveScene().name);
        // R reloads the game scene with a new player back at z 0.
        Assert.True(before == null);
        Assert.Equal(0f, Player.position.z);

        Run("key O", "frames 2");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TimerModeCountsSecondsOnEveryText()
    {
        Enter();
        Run("wait 2");
        var score = Find("Score").GetComponent<ScoreController>();
        Assert.InRange(score.rawScore, 1.7f, 2f);
        foreach (var text in new[] { "TopText", "BottomText", "LeftText", "RightText", "ScoreGUI" })
            Assert.Equal(score.rawScore.ToString("F2"), Text(text));
    }

    [Fact]
    public void OrbModeKeepsNumOrbsInTheArenaAndTouchingOneScores()
    {
        Enter("scoreMode 1", "numOrbs 3");
        Run("frames 2");
        var orbs = Find("OrbHolder").transform.Cast<Transform>().ToList();
        Assert.Equal(3, orbs.Count);
        Assert.All(orbs, o => Assert.True(o.position.y == 0.5f && System.Math.Abs(o.position.x) <= 8 && System.Math.Abs(o.position.z) <= 8));

        Vector3 at = orbs[0].position;
        // Orbs within 1 of the first on both x and z are collected with it, so the expected score
        // counts them all.
        int touched = orbs.Count(o => System.Math.Abs(o.position.x - at.x) < 1 && System.Math.Abs(o.position.z - at.z) < 1);
        PutPlayer(at.x, at.z);
        Run("frames 2");
        Assert.True(orbs[0] == null);
        Assert.Equal(touched, Find("Score").GetComponent<ScoreController>().rawScore);
        Assert.Equal(touched.ToString(), Text("ScoreGUI"));
        Assert.Equal(3, Find("OrbHolder").transform.childCount);
    }
}
