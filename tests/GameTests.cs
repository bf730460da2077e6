/*
 * Drives the game through Program's text commands, each test starting in a freshly loaded Game
 * scene with the best score reset to 0. Assertions check the printed screens and read the static
 * player, spawner, time scale and played list. Crash taps left, waits a minute for an obstacle to
 * hit, and returns the score.
 */
using UnityEngine;
using Xunit;
using static Program;
using static UnityEngine.Object;

public class GameTests
{
    const string frozen = "Game\nTAP TO START\nplayer x -1.5, time scale 0, music off";

    public GameTests()
    {
        PlayerPrefs.SetFloat("BestScore", 0);
        Start();
        Run("start");
    }

    static float Crash()
    {
        Run("tap left");
        Run("wait 60");
        return player.score;
    }

    [Fact]
    public void StartOpensTheGameFrozenThenTheRunCountsAndSpeedsUp()
    {
        // Spawning is stopped so no obstacle ends the 36-second run.
        FindObjectsOfType<Spawner>()[0].canSpawn = false;
        Assert.Equal(frozen, Run("wait 2"));
        Run("tap right");
        Assert.StartsWith("Game\n2\nplayer x 1.5, time scale 1, music on", Run("wait 2"));
        Run("wait 7");
        Assert.Equal(1, Time.timeScale);
        Run("wait 25");
        Assert.InRange(Time.timeScale, 2, 2.01f);
    }

    [Fact]
    public void ObstaclesFallInTheirLane()
    {
        Run("tap right");
        Run("wait 1");
        var enemy = FindObjectsOfType<Enemy>()[0];
        Assert.Equal(enemy.gameObject.name == "Enemy1" ? -1.5f : 1.5f, enemy.transform.position.x);
        Run("wait 3");
        Assert.DoesNotContain(enemy, FindObjectsOfType<Enemy>());
    }

    [Fact]
    public void CrashShowsGameOverThenTryAgainOrAContinue()
    {
        var score = Crash();
        // A second collision must not play the explosion again.
        player.SendMessage("OnCollisionEnter2D", new Collision2D());
        Assert.Single(Engine.played, "Explosion");
        Assert.Contains("BEST SCORE: " + (int)score + "\nTRY AGAIN\nCONTINUE", Run("wait 0"));
        Assert.False(FindObjectsOfType<Spawner>()[0].canSpawn);
        // Each round tries a continue without an ad (none ready, or a failed ad), then one whose
        // ad finished or was skipped, which resumes with the score kept.
        foreach (var (noAd, ad) in new[] { ("continue", "continue finished"), ("continue failed", "continue skipped") })
        {
            Assert.Contains("NO AD AVAILABLE\nTRY AGAIN", Run(noAd));
            Assert.Contains("TAP TO START", Run(ad));
            Assert.Equal(score, player.score);
            score = Crash();
        }
        Assert.Equal(frozen, Run("try again"));
        Assert.Equal(score, player.bestScore);
    }
}
