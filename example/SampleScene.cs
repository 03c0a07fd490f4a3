// The engine's part that the editor holds: the assets (the Bullet prefab, blank audio clips) and the scene
// SampleScene, built in code. Boxes are sized for the scripts' probes and muzzles; ground top is y 0.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class SampleScene
{
    static readonly AudioClip click = new AudioClip("click");

    static readonly string[] clips =
    {
        "coinSound", "shootSound", "hitSound", "selectSound", "jumpSound", "heartSound", "questSound", "playerHitSound",
        "deathSound", "winSound", "wrongAnswerSound", "rightAnswerSound", "runSound", "Pickup_Coin3",
    };

    static readonly string[][] questions =
    {
        new[] { "Столица России?", "Москва", "Казань", "Омск", "Тула" },
        new[] { "Сколько дней в неделе?", "7", "5", "6", "8" },
        new[] { "2 + 2 * 2 = ?", "6", "8", "4", "10" },
        new[] { "Синий и жёлтый вместе дают…", "Зелёный", "Красный", "Фиолетовый", "Белый" },
        new[] { "Сколько минут в часе?", "60", "100", "30", "90" },
        new[] { "Какая планета ближе всех к Солнцу?", "Меркурий", "Венера", "Марс", "Земля" },
        new[] { "Сколько ног у паука?", "8", "6", "10", "4" },
        new[] { "Кто написал «Войну и мир»?", "Лев Толстой", "Пушкин", "Гоголь", "Чехов" },
        new[] { "Корень из 81?", "9", "8", "7", "11" },
        new[] { "Сколько месяцев в году?", "12", "10", "11", "13" },
    };

    /// <summary>Registers the assets and the scene; runs once, before the first load.</summary>
    public static void Register()
    {
        foreach (var name in clips) Resources.Register(name, new AudioClip(name));
        var bullet = new GameObject("Bullet");
        bullet.AddComponent<Bullet>();
        Box(bullet, 0.2f, 0.2f, 0, true);
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
        Make("Bullet sprite", 0, 0, bullet).AddComponent<SpriteRenderer>();
        Resources.Register("Bullet", bullet);
        SceneManager.Register("SampleScene", Build);
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y);
        g.transform.parent = parent?.transform;
        return g;
    }

    static BoxCollider2D Box(GameObject g, float width, float height, float offsetY = 0, bool trigger = false)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector3(width, height);
        box.offset = new Vector3(0, offsetY);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Block(string name, float x, float y, float width, float height)
    {
        var g = Make(name, x, y);
        Box(g, width, height);
        return g;
    }

    /// <summary>A trigger box standing on the ground at x, or hanging at y.</summary>
    static T Thing<T>(string name, float x, float y, float width, float height) where T : Component, new()
    {
        var g = Make(name, x, y);
        Box(g, width, height, height / 2, true);
        Make(name + " sprite", x, y, g).AddComponent<SpriteRenderer>();
        return g.AddComponent<T>();
    }

    static T Add<T>(string name, bool shown = true) where T : Component, new()
    {
        var g = Make(name, 0, 0);
        g.SetActive(shown);
        return g.AddComponent<T>();
    }

    static Text Label(Component panel, string name, string text = "")
    {
        var label = Make(name, 0, 0, panel.gameObject).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Build()
    {
        Block("Left wall", -11.5f, 3, 1, 6);
        Block("Ground", 27, -3, 78, 6);
        Block("Pit floor", 69.5f, -6.5f, 7, 1);
        Block("Ground", 222.5f, -3, 299, 6);
        Block("Right wall", 371.5f, 3, 1, 6);

        var lives = Add<LivesBar>("Lives bar");
        for (int i = 1; i <= 5; i++) Make("Life " + i, 0, 0, lives.gameObject);
        var score = Add<ScoreBar>("Score bar");
        score.Number = score.gameObject.AddComponent<Text>();

        // Built before the pause panel, so the Cancel press on which PauseMenu resumes reaches the
        // Character first, while time is still frozen.
        var player = Make("Player", 0, 0);
        player.AddComponent<Rigidbody2D>().gravityScale = 3;
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        Box(player, 1, 1.8f, 0.9f);
        Make("Player sprite", 0, 0, player).AddComponent<SpriteRenderer>();
        var character = player.AddComponent<Character>();

        var camera = Make("Camera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<CameraController>();
        var backgrounds = camera.AddComponent<BGTrigger>();
        backgrounds.bgGrass = Add<BG>("Grass");
        backgrounds.bgCave = Add<BG>("Cave", false);
        backgrounds.bgSand = Add<BG>("Sand", false);
        Add<AudioSource>("Sound manager").gameObject.AddComponent<SoundManager>();

        Thing<Coin>("Coin", 4, 0.2f, 0.6f, 0.6f);
        Thing<Heart>("Heart", 7, 0.2f, 0.6f, 0.6f);
        Thing<Spike>("Spike", 11, 0, 1, 0.5f);
        Thing<Monster>("Monster", 16, 0, 0.8f, 1);
        Block("Wall", 22, 0.6f, 1, 1.2f);
        Thing<MoveableMonster>("Moving monster", 28, 0, 0.8f, 1);
        Block("Wall", 34, 0.6f, 1, 1.2f);
        Thing<ShootableMonster>("Shooting monster", 40, 0, 0.8f, 1);
        Block("Ledge", 46, 2.1f, 1, 0.4f);
        // Centred on its position, so its own box stays clear of its probes half a unit above and below.
        Thing<VerticalMovingMonster>("Vertical monster", 46, 3.6f, 0.8f, 0.8f).GetComponent<BoxCollider2D>().offset = Vector3.zero;
        Block("Ceiling", 46, 6.2f, 1, 0.4f);
        Block("Stop", 52, 2.5f, 1, 1);
        Box(Make("Platform", 57, 2.3f), 3, 0.4f).gameObject.AddComponent<HorizontalMovablePlatform>();
        Block("Stop", 62, 2.5f, 1, 1);
        Box(Make("Lift", 69.5f, 0), 2, 0.4f, -0.2f).gameObject.AddComponent<VerticalMovablePlatform>();
        Thing<SpikeFall>("Spike pit", 69.5f, -6, 7, 0.5f);
        Block("Falling block", 80, 2.75f, 2, 0.5f).AddComponent<FallBlock>();
        Thing<DisableBlock>("Disappearing block", 85, 0, 1, 1);
        var quests = new[] { Thing<QuestTrigger>("Quest", 90, 0, 1, 3), Thing<QuestTrigger>("Quest", 200, 0, 1, 3) };
        var finish = Thing<WinMenu>("Finish", 365, 0, 1, 4);

        var main = Add<MainMenu>("Main menu");
        var instruction = Add<InstructionMenu>("Instruction", false);
        instruction.instructionMenu = instruction;
        instruction.mainMenu = main;
        instruction.text = Label(instruction, "Text", "Бег: right/left, прыжок: jump, выстрел: fire, пауза: esc");
        main.mainMenu = main;
        main.instructionMenu = instruction;
        main.about = Add<AboutMenu>("About", false);
        Label(main.about, "Text", "Беги, прыгай, стреляй и отвечай на вопросы.");
        var pause = Add<PauseMenu>("Pause", false);
        pause.pauseMenu = pause;
        pause.mainMenu = main;
        pause.gameObject.AddComponent<Restart>();
        character.pauseMenu = pause;
        DeathMenu EndScreen(string name)
        {
            var screen = Add<DeathMenu>(name, false);
            screen.gameObject.AddComponent<AudioSource>();
            screen.deathScreen = screen;
            screen.mainMenu = main;
            screen.instructionMenu = instruction;
            screen.click = click;
            return screen;
        }
        character.deathScreen = EndScreen("Death screen");
        finish.winMenu = EndScreen("Win screen");
        finish.comment = Label(finish.winMenu, "Comment");

        var board = Add<QuestMenu>("Quest board", false);
        board.deathScreen = character.deathScreen;
        board.qText = Label(board, "Question");
        board.answerText = new[] { Label(board, "0"), Label(board, "1"), Label(board, "2"), Label(board, "3") };
        board.result = Label(board, "Result");
        board.questions = System.Array.ConvertAll(questions, q => new QuestionList { question = q[0], answers = q[1..] });
        foreach (var quest in quests) quest.questBoard = board;
    }
}
