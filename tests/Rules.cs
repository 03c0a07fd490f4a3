/*
 * Tests that pin single rules the feature tests in Jobs depend on: the fire rate, no jump in the
 * air, the five-life cap, two seconds of immunity after a hit, a bullet sparing its own shooter,
 * how far from a monster's middle a landing still counts as a stomp, how quiz answers change lives
 * across rounds, and death from a wrong answer on the last life. Each one uses the Play helpers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class Rules : Play
{
    [Fact]
    public void FireAtMostOnceASecond()
    {
        Begin();
        game.Wait(1);
        // Shots at 1 s, 1.5 s and 2 s: the middle one is refused, so there is one bullet and two
        // shootSounds.
        game.Do("fire");
        game.Wait(0.5f);
        game.Do("fire");
        Assert.Single(Bullets("Player"));
        game.Wait(0.5f);
        game.Do("fire");
        Assert.Equal(new[] { "shootSound", "shootSound" }, AudioSource.played);
    }

    [Fact]
    public void NoJumpInTheAir()
    {
        Begin();
        game.Do("jump");
        game.Wait(0.2f);
        var rising = Player.rigidbody.velocity.y;
        game.Do("jump");
        // The second jump gives no new lift: upward speed has only fallen since the first.
        Assert.True(Player.rigidbody.velocity.y < rising);
        Assert.Single(AudioSource.played);
    }

    [Fact]
    public void LivesNeverAboveFiveAndTheHeartIsStillUsed()
    {
        Begin();
        // The setter clamps 6 down to 5.
        Player.Lives = 6;
        Assert.Equal(5, Player.Lives);
        Place(6);
        game.Do("right 0.3");
        // At 5 lives the heart is still picked up and removed, and lives stay 5.
        Assert.Null(Find("Heart"));
        Assert.Equal(5, Player.Lives);
    }

    [Fact]
    public void ImmuneForTwoSecondsAfterAHit()
    {
        Begin();
        Player.ReceiveDamage();
        game.Wait(1.9f);
        // 1.9 s after a hit the second hit is ignored; at 2.1 s the third counts, so 5 goes to 4
        // and then 3.
        Player.ReceiveDamage();
        Assert.Equal(4, Player.Lives);
        game.Wait(0.2f);
        Player.ReceiveDamage();
        Assert.Equal(3, Player.Lives);
    }

    [Fact]
    public void OwnBulletPassesTheShooter()
    {
        Begin();
        game.Wait(1);
        game.Do("fire");
        var bullet = Bullets("Player").Single();
        bullet.transform.position = At + new Vector3(0, 1);
        game.Wait(0.1f);
        // The player still has all 5 lives with its own bullet placed just above it.
        Assert.Equal(5, Player.Lives);
    }

    [Theory]
    [InlineData("Monster", 0.65f, 10)]
    [InlineData("Monster", 0.75f, 0)]
    [InlineData("Shooting monster", 0.6f, 20)]
    [InlineData("Shooting monster", 0.68f, 0)]
    public void StompWithinReachElseTheSideTouchHurts(string monster, float across, int points)
    {
        Begin();
        var at = Find(monster).transform.position;
        // The player drops from y 1.3 at a given distance right of the monster's middle. For
        // Monster, 0.65 away is a stomp worth 10 points and 0.75 a side touch costing a life; for
        // Shooting monster, 0.6 is a stomp worth 20 and 0.68 a side touch.
        Place(at.x + across, 1.3f);
        game.Wait(0.3f);
        Assert.Equal(points, Score);
        Assert.Equal(points > 0, Find(monster) == null);
        Assert.Equal(points > 0 ? 5 : 4, Player.Lives);
    }

    [Fact]
    public void QuizCountsRightAndWrongAnswersAcrossRounds()
    {
        Begin();
        Player.Lives = 3;
        Quest(90);
        for (int i = 0; i < 4; i++) Answer(true);
        // By the asserts, lives change only at the fifth right answer, counted across both rounds
        // (+1), and at the third wrong one (-1).
        Assert.Equal(3, Player.Lives);
        Quest(200);
        Answer(true);
        Assert.Equal(4, Player.Lives);
        Answer(false);
        Answer(false);
        Assert.Equal(4, Player.Lives);
        Answer(false);
        Assert.Equal(3, Player.Lives);
    }

    [Fact]
    public void WrongAnswerOnTheLastLifeShowsTheDeathScreen()
    {
        Begin();
        Player.Lives = 1;
        Quest(90);
        for (int i = 0; i < 3; i++) Answer(false);
        // Three wrong answers on the last life destroy the player, close the board and show the
        // death screen.
        Assert.Null(Player);
        Assert.False(Find("Quest board").activeSelf);
        Assert.True(Find("Death screen").activeSelf);
        Assert.Contains("deathSound", AudioSource.played);
    }
}
