/*
 * Drops the player below the floor to lose, then follows the loss through the zoom and fade to the
 * lose screen and its two buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class LoseTests
{
    [Fact]
    public void LossPausesZoomsAndEndsOnTheLoseScreenWhoseButtonsLeadOn()
    {
        Enter();
        Run("wait 1.5");
        float score = Find("Score").GetComponent<ScoreController>().rawScore;
        // Falling to y −9 is a loss within one frame, and the score is stored as finalScore.
        Player.position = new Vector3(0, -9, 0);
        Run("frames 1");
        Assert.True(Lost);
        Assert.Equal(score, Setting("finalScore"));
        var camera = Find("Main Camera").GetComponent<Camera>();
        Assert.Equal(70f, camera.fieldOfView);

        Run("wait 1");
        // The view starts at 70 and eases back toward 60.
        Assert.InRange(camera.fieldOfView, 60f, 69f);
        Assert.False(Find("CrossFade").GetComponent<Animator>().GetBool("Start"));
        Run("wait 0.6");
        // The fade starts between 1 and 1.6 seconds after the loss.
        Assert.True(Find("CrossFade").GetComponent<Animator>().GetBool("Start"));
        Run("wait 1");
        Assert.Equal("loseScreen", SceneManager.GetActiveScene().name);
        Run("frames 1");
        Assert.Equal(score.ToString("F3"), Text("FinalScore"));
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(1f, Time.timeScale);

        Run("click Play", "wait 0.9");
        // Play waits out the fade, switching between 0.9 and 1.1 seconds.
        Assert.Equal("loseScreen", SceneManager.GetActiveScene().name);
        Run("wait 0.2");
        Assert.Equal("sss", SceneManager.GetActiveScene().name);

        Player.position = new Vector3(0, -9, 0);
        Run("wait 3", "click Options", "frames 1");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }
}
