/*
 * End-to-end tests of the game, run through a Game driver that clicks buttons, plays timed inputs
 * and waits frames. Play, the shared base, is built anew for each test, so every test gets its own
 * Game. It clears the static AudioSource.played list and offers helpers that find objects by name,
 * read the player's position, animation state and score, place the player, walk into a quest
 * trigger, answer quiz questions and sample a value step by step. Jobs then checks one feature per
 * test through positions, Time.timeScale, which objects are active or gone, and the exact order of
 * recorded sounds. Parallel runs are disabled because Engine.Objects, Time.timeScale and
 * AudioSource.played are static and shared between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives SampleScene as the program does: frames, input and the program's button clicks.</summary>
public abstract class Play
{
    /// <summary>
    /// xUnit makes a new test-class instance for every test, so this initializer gives each test a
    /// freshly built Game.
    /// </summary>
    protected readonly Game game = new Game();

    /// <summary>
    /// Field initializers run before this body, so any sounds recorded while the new Game was built
    /// are dropped too, and the static list holds nothing from earlier tests.
    /// </summary>
    protected Play() => AudioSource.played.Clear();

    /// <summary>
    /// Gives null once the player is destroyed, as Death and
    /// WrongAnswerOnTheLastLifeShowsTheDeathScreen expect, so At, State and Sprite must not be used
    /// then.
    /// </summary>
    protected static Character Player => Object.FindObjectOfType<Character>();

    protected static Vector3 At => Player.transform.position;

    /// <summary>
    /// Returns the first object with that name, or null when none is left; tests use the null to
    /// see that something was destroyed.
    /// </summary>
    protected static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);

    protected static int Score => Object.FindObjectOfType<ScoreBar>().Score;

    protected static CharState State => (CharState)Player.GetComponent<Animator>().GetInteger("State");

    protected static SpriteRenderer Sprite => Player.GetComponentInChildren<SpriteRenderer>();

    /// <summary>
    /// Picks bullets by who fired them: those whose Parent is the object found by that name.
    /// </summary>
    protected static Bullet[] Bullets(string shooter) =>
        Engine.Objects.Select(g => g.GetComponent<Bullet>()).Where(b => b != null && b.Parent == Find(shooter)).ToArray();

    /// <summary>Play, then the instruction screen's button: time runs.</summary>
    protected void Begin()
    {
        game.Click("Play");
        game.Click("NextScreen");
        AudioSource.played.Clear();
    }

    /// <summary>
    /// z is left at 0 by the Vector3 constructor's default.
    /// </summary>
    protected static void Place(float x, float y = 0) => Player.transform.position = new Vector3(x, y);

    /// <summary>Walks into the quest trigger ahead of x.</summary>
    protected void Quest(float x)
    {
        Place(x - 2);
        game.Do("right 0.5");
    }

    /// <summary>
    /// The current question is found by matching its text to qText, and its first answer is taken
    /// as the correct one. The clicked button index is the first whose text equality with that
    /// answer equals right: for true, the button showing the correct answer; for false, the first
    /// button that does not.
    /// </summary>
    protected void Answer(bool right)
    {
        var board = Object.FindObjectOfType<QuestMenu>();
        var correct = board.questions.First(q => q.question == board.qText.text).answers[0];
        game.Click("AnswerButton", Array.FindIndex(board.answerText, t => (t.text == correct) == right));
    }

    /// <summary>
    /// The first sample is taken before any wait, then one more after each Game.Step, for as long
    /// as i stays below seconds / Game.Step.
    /// </summary>
    protected float[] Track(Func<float> value, float seconds)
    {
        var seen = new List<float>();
        for (int i = 0; i < seconds / Game.Step; i++, game.Wait(Game.Step)) seen.Add(value());
        return seen.ToArray();
    }
}

public class Jobs : Play
{
    [Fact]
    public void MainMenu()
    {
        Assert.True(Find("Main menu").activeSelf);
        // Time stands still on the main menu until the instruction screen is passed.
        Assert.Equal(0, Time.timeScale);
        game.Click("About");
        Assert.True(Find("About").activeSelf);
        game.Click("Button");
        Assert.False(Find("About").activeSelf);
        game.Click("Exit");
        Assert.True(Application.quitRequested);
        game.Click("Play");
        Assert.True(Find("Instruction").activeSelf);
        Assert.False(Find("Main menu").activeSelf);
        // Each of the four clicks, About, Button, Exit and Play, records one selectSound; Exit
        // only sets quitRequested, so the menu keeps working afterwards.
        Assert.Equal(Enumerable.Repeat("selectSound", 4), AudioSource.played);
    }

    [Fact]
    public void InstructionScreen()
    {
        game.Click("Play");
        game.Click("NextScreen");
        Assert.False(Find("Instruction").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Run()
    {
        Begin();
        game.Do("right 0.5");
        // Running right for 0.5 s gives x 2.5; then 0.2 s left takes it to 1.5, a change of 1 in
        // 0.2 s, so 5 units per second both ways.
        Assert.Equal(2.5, At.x, 0.05);
        Assert.Equal(CharState.Run, State);
        game.Do("left 0.2");
        Assert.Equal(1.5, At.x, 0.05);
        // Facing left is shown by flipping the sprite, not by turning the object.
        Assert.True(Sprite.flipX);
    }

    [Fact]
    public void Jump()
    {
        Begin();
        game.Do("jump");
        // The jump sound is recorded at once, before any frame passes.
        Assert.Equal(new[] { "jumpSound" }, AudioSource.played);
        game.Wait(0.2f);
        Assert.True(At.y > 1);
        Assert.Equal(CharState.Jump, State);
    }

    [Fact]
    public void Shoot()
    {
        Begin();
        game.Wait(1);
        game.Do("fire");
        var bullet = Assert.Single(Bullets("Player"));
        // The shot appears ahead of and above the player at about (0.8, 0.75); 0.8 s later it is
        // at 8.8, so it flies 10 units per second.
        Assert.Equal(0.8, bullet.transform.position.x, 0.05);
        Assert.Equal(0.75, bullet.transform.position.y, 0.05);
        Assert.Equal(new[] { "shootSound" }, AudioSource.played);
        game.Wait(0.8f);
        Assert.Equal(8.8, bullet.transform.position.x, 0.05);
        // The bullet passes the coin without taking it.
        Assert.NotNull(Find("Coin"));
        game.Wait(0.3f);
        // A destroyed object tests false, as Unity objects do, so the shot is gone within 0.3 s
        // more.
        Assert.False(bullet);
        Place(19);
        game.Do("fire");
        game.Wait(0.2f);
        // Fired from x 19, the shot is gone within 0.2 s.
        Assert.Empty(Bullets("Player"));
    }

    [Fact]
    public void Pause()
    {
        Begin();
        game.Do("esc");
        Assert.True(Find("Pause").activeSelf);
        Assert.Equal(0, Time.timeScale);
        game.Do("esc");
        Assert.False(Find("Pause").activeSelf);
        Assert.Equal(1, Time.timeScale);
        game.Do("esc");
        game.Click("ResumeGame");
        Assert.False(Find("Pause").activeSelf);
        Assert.Equal(1, Time.timeScale);
        // QuitToMainMenu and RestartGame are each checked by getting a different Character
        // instance afterwards, not by its position.
        var before = Player;
        game.Do("esc");
        game.Click("QuitToMainMenu");
        Assert.NotSame(before, Player);
        Assert.True(Find("Main menu").activeSelf);
        Begin();
        before = Player;
        game.Do("esc");
        game.Click("RestartGame");
        Assert.NotSame(before, Player);
    }

    [Fact]
    public void Lives()
    {
        Begin();
        Place(14.9f);
        game.Do("right 0.1");
        // At 14.9 a short step right costs one life: 5 becomes 4, and of the five icons under
        // Lives bar exactly four stay active.
        Assert.Equal(4, Player.Lives);
        var icons = Find("Lives bar").transform;
        Assert.Equal(4, Enumerable.Range(0, 5).Count(i => icons.GetChild(i).gameObject.activeSelf));
        Assert.Equal(new[] { "playerHitSound" }, AudioSource.played);
        // The hit throws the player up and back to the left.
        Assert.True(Player.rigidbody.velocity.y > 0 && Player.rigidbody.velocity.x < 0);
        Assert.Equal(Color.gray, Sprite.color);
        // The sprite stays gray through the immune time and is white again after 2.1 s, matching
        // the two seconds checked in Rules.
        game.Wait(2.1f);
        Assert.Equal(Color.white, Sprite.color);
    }

    [Fact]
    public void Death()
    {
        Begin();
        Player.Lives = 1;
        Place(9.5f);
        game.Do("right 0.2");
        // With one life, the hit at about x 9.6 destroys the player.
        Assert.Null(Player);
        Assert.True(Find("Death screen").activeSelf);
        Assert.Contains("deathSound", AudioSource.played);
        game.Click("RestartGame");
        Assert.Contains("click", AudioSource.played);
        Assert.NotNull(Player);
        Assert.False(Find("Main menu").activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Lives is set straight to 0 here rather than lost to a hit, and a short wait lets the
        // frame run.
        Player.Lives = 0;
        game.Wait(0.1f);
        AudioSource.played.Clear();
        var screen = Find("Death screen");
        game.Click("QuitToMainMenu");
        Assert.Equal(new[] { "click" }, AudioSource.played);
        // Quitting records only the click and leaves a different Death screen object.
        Assert.NotSame(screen, Find("Death screen"));
    }

    [Fact]
    public void ScoreBar()
    {
        Begin();
        game.Do("right 1");
        // One second of running to the right collects 5 points, which the bar shows as text.
        Assert.Equal("5", Object.FindObjectOfType<ScoreBar>().Number.text);
    }

    [Fact]
    public void CoinAndHeart()
    {
        Begin();
        // Starting from 4 lives lets the heart's effect be seen, since Rules shows lives never
        // rise above 5.
        Player.Lives = 4;
        game.Do("right 1.6");
        Assert.Null(Find("Coin"));
        Assert.Null(Find("Heart"));
        Assert.Equal(5, Score);
        Assert.Equal(5, Player.Lives);
        // The coin is reached before the heart, so their sounds come in that order.
        Assert.Equal(new[] { "coinSound", "heartSound" }, AudioSource.played);
    }

    [Fact]
    public void MonsterShot()
    {
        Begin();
        game.Wait(1);
        // From x 12 one shot kills the monster for 5 points, recorded as shootSound then hitSound.
        Place(12);
        game.Do("fire");
        game.Wait(0.5f);
        Assert.Null(Find("Monster"));
        Assert.Equal(5, Score);
        Assert.Equal(new[] { "shootSound", "hitSound" }, AudioSource.played);
    }

    [Fact]
    public void MovingMonster()
    {
        Begin();
        var monster = Find("Moving monster").transform;
        // Standing 0.8 to the right of the monster is a side touch, costing one life.
        Place(monster.position.x + 0.8f);
        game.Wait(0.1f);
        Assert.Equal(4, Player.Lives);
        Place(19);
        // Over 5 s it patrols between about 22.5–24 on the left and 32–33.5 on the right.
        var xs = Track(() => monster.position.x, 5);
        Assert.InRange(xs.Min(), 22.5, 24);
        Assert.InRange(xs.Max(), 32, 33.5);
        // Dropping from y 1.1 onto its top kills it rather than hurting the player.
        Place(monster.position.x, 1.1f);
        game.Wait(0.3f);
        Assert.Null(Find("Moving monster"));
        Assert.Equal(15, Score);
    }

    [Fact]
    public void ShootingMonster()
    {
        Begin();
        Place(36);
        game.Wait(0.8f);
        // Standing at 36 costs a life within 0.8 s, while no shot comes in that time.
        Assert.Equal(4, Player.Lives);
        Assert.Empty(Bullets("Shooting monster"));
        game.Wait(1.7f);
        // Its first shot appears between 0.8 and 2.5 s, already 1 to 3 units to the right of x 36.
        var bullet = Assert.Single(Bullets("Shooting monster"));
        Assert.InRange(bullet.transform.position.x, 37, 39);
        game.Wait(0.6f);
        game.Do("fire");
        game.Wait(0.5f);
        Assert.Null(Find("Shooting monster"));
        Assert.Equal(5, Score);
    }

    [Fact]
    public void VerticalMonster()
    {
        Begin();
        var monster = Find("Vertical monster").transform;
        // Over 3 s the monster moves between about 2.7–3 and 5.3–5.6.
        var ys = Track(() => monster.position.y, 3);
        Assert.InRange(ys.Min(), 2.7, 3);
        Assert.InRange(ys.Max(), 5.3, 5.6);
        Place(46, 2.3f);
        game.Wait(2);
        // Standing at (46, 2.3) for 2 s costs exactly one life, so the immune time after the first
        // touch keeps later touches from counting.
        Assert.Equal(4, Player.Lives);
    }

    [Fact]
    public void Platforms()
    {
        Begin();
        var platform = Find("Platform").transform;
        Place(platform.position.x, 2.6f);
        game.Wait(0.2f);
        // Standing on the platform makes it the player's parent, so it carries the player along.
        Assert.Same(platform, Player.transform.parent);
        float offset = At.x - platform.position.x, start = platform.position.x;
        var xs = Track(() => platform.position.x, 4);
        Assert.InRange(xs.Min(), 54.4, 54.8);
        Assert.InRange(xs.Max(), 59.2, 59.6);
        // The player's offset from the platform stays within 0.001 through a 4 s ride between
        // about 54.4–54.8 and 59.2–59.6.
        Assert.Equal(offset, At.x - platform.position.x, 0.001);
        game.Do("jump");
        game.Wait(0.3f);
        // Jumping off clears the parent.
        Assert.Null(Player.transform.parent);
        var lift = Find("Lift").transform;
        Place(lift.position.x, lift.position.y + 0.1f);
        game.Wait(0.4f);
        Assert.Same(lift, Player.transform.parent);
        var ys = Track(() => lift.position.y, 4);
        Assert.InRange(ys.Min(), -2.1, -2);
        Assert.InRange(ys.Max(), 3.5, 3.6);
        // The lift carries the player vertically between about -2.1 and 3.6, with the player's y
        // matching the lift's to 0.05.
        Assert.Equal(lift.position.y, At.y, 0.05);
    }

    [Fact]
    public void FallingAndDisappearingBlocks()
    {
        Begin();
        Place(80, 3.1f);
        game.Wait(0.2f);
        Assert.NotNull(Find("Falling block"));
        game.Wait(0.3f);
        // Standing on the falling block, it is still there after 0.2 s and gone after 0.5 s.
        Assert.Null(Find("Falling block"));
        Place(83.5f);
        game.Do("right 0.3");
        // The disappearing block goes once walked onto.
        Assert.Null(Find("Disappearing block"));
    }

    [Fact]
    public void SpikeAndPit()
    {
        Begin();
        Place(9.5f);
        game.Do("right 0.2");
        Assert.Equal(4, Player.Lives);
        game.Wait(2.1f);
        Place(65);
        game.Do("right 0.4");
        game.Wait(1);
        Assert.Equal(3, Player.Lives);
        Assert.InRange(At.x, 64, 66.5);
        Assert.InRange(At.y, -0.1, 0.1);
        game.Wait(2.1f);
        var monster = Find("Moving monster");
        monster.AddComponent<Rigidbody2D>();
        monster.transform.position = new Vector3(69.5f, -5);
        game.Wait(1);
        Assert.Equal(3, Player.Lives);
    }

    [Fact]
    public void Quiz()
    {
        Begin();
        var board = Find("Quest board").GetComponent<QuestMenu>();
        // With only five questions kept, the four asked in the first round leave a single unasked
        // one, so the DoesNotContain check below shows the second round starts with a question not
        // asked before.
        board.questions = board.questions[..5];
        Quest(90);
        Assert.True(Find("Quest board").activeSelf);
        Assert.False(Find("Quest").activeSelf);
        // The open board stops time and hides the trigger.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("questSound", AudioSource.played);
        var asked = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            asked.Add(board.qText.text);
            Assert.Equal(4, board.answerText.Select(t => t.text).Distinct().Count());
            Answer(true);
            // After each of the first three right answers the result reads "Верно!"; after the
            // fourth it is empty and the board closes.
            Assert.Equal(i < 3 ? "Верно!" : "", board.result.text);
        }
        Assert.False(board.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(200, Score);
        Assert.Contains("rightAnswerSound", AudioSource.played);
        Quest(200);
        Assert.DoesNotContain(board.qText.text, asked);
        AudioSource.played.Clear();
        // A round ends after four answers whether they are right or wrong: one wrong and three
        // right close the board here too.
        Answer(false);
        Assert.Equal("Неверно!", board.result.text);
        Assert.Equal(new[] { "wrongAnswerSound" }, AudioSource.played);
        for (int i = 0; i < 3; i++) Answer(true);
        Assert.False(board.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// 799 and 800 sit on either side of one rating boundary; each other row checks one score for
    /// its rating.
    /// </summary>
    [Theory]
    [InlineData(799, "Попробуйте еще раз.")]
    [InlineData(800, "Нужно постараться!")]
    [InlineData(1200, "Неплохо!")]
    [InlineData(1600, "Хорошо!")]
    [InlineData(2000, "Отлично! Вы - молодец.")]
    [InlineData(2500, "Легендарно! Мое почтение!")]
    public void Win(int score, string rating)
    {
        Begin();
        Object.FindObjectOfType<ScoreBar>().Score = score;
        Place(363);
        game.Do("right 0.5");
        Assert.True(Find("Win screen").activeSelf);
        Assert.Equal(0, Time.timeScale);
        // The win screen stops time, and its text gives the score and then the rating on a new
        // line.
        Assert.Equal($"Ваш счет: {score}\n{rating}", Find("Comment").GetComponent<Text>().text);
    }

    [Fact]
    public void Camera()
    {
        Begin();
        game.Do("right 1.5");
        game.Wait(2);
        var camera = Object.FindObjectOfType<CameraController>().transform.position;
        // After running and 2 s of waiting, the camera's x follows the player within 0.1, while
        // its y stays at 0.
        Assert.Equal(At.x, camera.x, 0.1);
        Assert.Equal(0, camera.y);
    }

    [Theory]
    [InlineData(250, 179, "Grass")]
    [InlineData(179, 181, "Cave")]
    [InlineData(250, 353, "Sand")]
    public void Backgrounds(float from, float x, string shown)
    {
        Begin();
        foreach (var at in new[] { from, x })
        {
            Place(at);
            Object.FindObjectOfType<CameraController>().transform.position = new Vector3(at, 0, -10);
            game.Wait(0.1f);
        }
        Assert.Equal(shown, Object.FindObjectOfType<BG>().gameObject.name);
    }

    [Fact]
    public void Sounds()
    {
        var names = new[] { "coinSound", "shootSound", "hitSound", "selectSound", "jumpSound", "heartSound", "questSound",
            "playerHitSound", "deathSound", "winSound", "wrongAnswerSound", "rightAnswerSound" };
        // Runs on the main menu without Begin; both PlaySound methods record names in call order
        // after a single step.
        foreach (var name in names) Character.PlaySound(name);
        SoundManager.PlaySound("Pickup_Coin3");
        game.Wait(Game.Step);
        Assert.Equal(names.Append("Pickup_Coin3"), AudioSource.played);
    }
}
