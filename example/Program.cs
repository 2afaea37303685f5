// The host's part, which Unity plays in the game: it builds each scene's objects with their fields
// set, runs frames of 1/60 s and delivers the clicks, keys and settings typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ControlFreak2;
using I2.Loc;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's frame length. "wait" turns seconds into whole frames by rounding seconds / FrameTime,
/// so "wait 1" runs 60 frames, "wait 0.9" runs 54 and "wait 0.02" runs one (1.2 rounds to 1).
/// </summary>
public static class Program
{
    const float FrameTime = 1f / 60;

    /// <summary>
    /// Reads commands until standard input ends or the game calls Application.Quit. A failing
    /// command does not end the loop. A game method invoked through reflection throws a
    /// TargetInvocationException, so the inner exception's message is the one printed.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    /// <summary>Registers the scenes in build order and loads Splash.</summary>
    public static void Start()
    {
        // Clearing first lets Start run again, as each test does, and keeps exactly these six
        // scenes at build indexes 0 to 5. The three level scenes share one builder.
        SceneManager.scenes.Clear();
        SceneManager.scenes.Add(("Splash", () => Add<LoadSplash>("LoadSplash")));
        SceneManager.scenes.Add(("MainMenu", MainMenu));
        SceneManager.scenes.Add(("Inventory", Inventory));
        SceneManager.scenes.Add(("Mountain", Level));
        SceneManager.scenes.Add(("Desert", Level));
        SceneManager.scenes.Add(("Jungle", Level));
        // The load only sets a pending index. The frame that Run adds applies it, builds
        // LoadSplash and sends it Awake, Start and Update where it has them.
        Run("load Splash");
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line splits to an empty array, so this is null and the command returns without a
        // frame. Click, set and load break out and run one frame after the command, so its effect
        // reaches Update. The other commands run no frame or run their own.
        switch (words.FirstOrDefault())
        {
            case "wait":
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); i > 0; i--)
                {
                    Engine.Frame(FrameTime);
                }
                return;
            case "click":
                Click(words);
                break;
            case "set":
                Set(words[1], words[2], words[3]);
                break;
            case "key":
                // The key reads as held for exactly the one frame that follows, and is released
                // before the next command.
                CF2Input.heldKeys.Add(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame(FrameTime);
                CF2Input.heldKeys.Clear();
                return;
            case "pref":
                // A value that parses as an int is stored as an int and anything else as a string.
                // So "pref HightScore 100" stores 100, while "pref MusicOn False" stores the text
                // "False".
                if (int.TryParse(words[2], out int number)) PlayerPrefs.SetInt(words[1], number);
                else PlayerPrefs.SetString(words[1], words[2]);
                return;
            case "load":
                SceneManager.LoadSceneAsync(words[1]);
                break;
            case "show":
                Show();
                return;
            case "prefs":
                foreach (var entry in PlayerPrefs.entries) Console.WriteLine(entry.Key + " = " + entry.Value);
                return;
            case null:
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Engine.Frame(FrameTime);
    }

    // As a UI button's OnClick: the first active component of that type, the overload that takes the arg.
    static void Click(string[] words)
    {
        Component target = Find(words[1]);
        object[] args = words.Skip(3).Select(Arg).ToArray();
        // The method is chosen by name, by argument count and by each argument being an instance
        // of its parameter's type. First throws when none fits, and a name with no active
        // component leaves target null; both end as the printed error.
        MethodInfo method = target.GetType().GetMethods().First(m => m.Name == words[2] && m.GetParameters().Length == args.Length
            && m.GetParameters().Zip(args, (p, a) => p.ParameterType.IsInstanceOfType(a)).All(fits => fits));
        method.Invoke(target, args);
    }

    /// <summary>
    /// A number becomes an int, a word naming a live GameObject (inactive ones too) becomes that
    /// object, and any other word stays a string. So "click PanelSwitching Swape Panel" passes the
    /// Panel object, and "StartCoroutine WaitFroWhile" matches the string overload, since a string
    /// is no IEnumerator.
    /// </summary>
    static object Arg(string word)
    {
        if (int.TryParse(word, out int number)) return number;
        return (object)Engine.gameObjects.FirstOrDefault(g => g.name == word) ?? word;
    }

    // A component's member, or else a static one of the stand-ins or the game (Advertisement nextResult).
    static void Set(string type, string member, string value)
    {
        Component target = Find(type);
        Type targetType = target?.GetType() ?? new[] { typeof(Engine).Assembly, typeof(MenuManager).Assembly }
            .SelectMany(a => a.GetTypes()).First(t => t.Name == type);
        // The first member of that name is used; a missing name makes the [0] index throw.
        MemberInfo info = targetType.GetMember(member)[0];
        Type valueType = info is FieldInfo f ? f.FieldType : ((PropertyInfo)info).PropertyType;
        // Enums parse by name. Everything else converts with the invariant culture, so "119.6"
        // reads with a dot on any locale and "False" becomes a bool.
        object v = valueType.IsEnum ? Enum.Parse(valueType, value) : Convert.ChangeType(value, valueType, CultureInfo.InvariantCulture);
        if (info is FieldInfo field) field.SetValue(target, v);
        else ((PropertyInfo)info).SetValue(target, v);
    }

    /// <summary>
    /// Only components on objects active in the hierarchy are seen. The match is on the exact
    /// runtime type name, so a subclass does not answer to its base's name.
    /// </summary>
    static Component Find(string type) => (Component)UnityEngine.Object.FindObjectsOfType(typeof(Component))
        .FirstOrDefault(c => c.GetType().Name == type);

    static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, timeScale {Time.timeScale}, language {LocalizationManager.CurrentLanguage}, Unity Ads {(Advertisement.isInitialized ? "initialised" : "off")}"
            + $" {(Advertisement.IsReady("") ? "with" : "without")} a video, StartApp ad {(StartApp.StartAppWrapper.adLoaded ? "loaded" : "none")}, banners [{string.Join(", ", admob.Admob.Instance().banners)}]");
        foreach (GameObject g in Engine.gameObjects)
        {
            Console.WriteLine($"  {g.name}: {(g.activeSelf ? "on" : "off")}{string.Concat(g.components.Select(State))}");
        }
    }

    /// <summary>
    /// Arm order matters: Text, Dropdown, AudioSource, Animation and MonoBehaviour are all
    /// Behaviours and must come before the Behaviour arm. A MonoBehaviour shows only the public
    /// primitive or string fields declared on its own class, and a Transform shows only once it is
    /// rotated.
    /// </summary>
    static string State(Component c) => c switch
    {
        Text t => $" [Text \"{t.text}\"]",
        Dropdown d => $" [Dropdown {d.value}]",
        AudioSource a => $" [AudioSource {(a.isPlaying ? "playing" : "stopped")}{(a.mute ? ", muted" : "")}]",
        Animation a => $" [Animation played {a.clipPlayed ?? "nothing"}]",
        Transform t => t.eulerAngles.Equals(default(Vector3)) ? "" : $" [rotation {t.eulerAngles}]",
        MonoBehaviour m => $" [{m.GetType().Name}{string.Concat(m.GetType().GetFields()
            .Where(f => f.DeclaringType == m.GetType() && (f.FieldType.IsPrimitive || f.FieldType == typeof(string))).Select(f => $" {f.Name}={f.GetValue(m)}"))}]",
        Behaviour b => $" [{b.GetType().Name}{(b.enabled ? "" : " disabled")}]",
        _ => ""
    };

    static GameObject New(string name, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name) where T : Component, new() => New(name).AddComponent<T>();

    static void MainMenu()
    {
        MenuManager menu = Add<MenuManager>("MenuManager");
        menu.escape = New("Escape", false);
        menu.setting = New("Setting");
        menu.Level = New("Level");
        menu.chekConnection = New("ChekConnection", false);
        MusicManager music = Add<MusicManager>("MusicManager");
        music.gameObject.AddComponent<AudioSource>();
        music.SoundOn = New("SoundOn");
        music.SoundOff = New("SoundOff");
        music.MusicOn = New("MusicOn");
        music.MusicOff = New("MusicOff");
        Add<SelectLanguage>("SelectLanguage").D = Add<Dropdown>("LanguageDropdown");
        Add<ScoreManager>("ScoreManager").scoreText = Add<Text>("ScoreText");
        Add<PanelSwitching>("PanelSwitching");
        // The Animation becomes a child of Panel, so hiding Panel also takes the animation's
        // object out of what Find and the frame loop see.
        Add<Animation>("PanelAnimation").transform.parent = New("Panel").transform;
        Add<AdsManager>("AdsManager");
        LevelScreen<LockingManagementMountain>("Mountain");
        LevelScreen<LockingManagementDesert>("Desert");
        LevelScreen<LockingManagementJungle>("Jungle");
        LevelScreen<LockingManagementAncient>("Ancient");
        LevelScreen<LockingManagementModren>("Modern");
        LevelScreen<LockingManagementModrenNight>("ModernNight");
        Add<AudioListener>("Camera");
    }

    // The six screens share their field names; LevelSelection only where the class has one.
    static void LevelScreen<T>(string world) where T : MonoBehaviour, new()
    {
        T screen = Add<T>(world + "Screen");
        typeof(T).GetField("LevelSelection")?.SetValue(screen, New(world + "Selection"));
        // Without the ?. guard used above, LevelsNo, LevelLocked and LoadingSplash must exist on
        // each screen type, or SetValue on a null FieldInfo throws. Each world gets two level
        // buttons and two locks.
        typeof(T).GetField("LevelsNo").SetValue(screen, new[] { New(world + "Level1"), New(world + "Level2") });
        typeof(T).GetField("LevelLocked").SetValue(screen, new[] { New(world + "Lock1"), New(world + "Lock2") });
        typeof(T).GetField("LoadingSplash").SetValue(screen, New(world + "Loading"));
    }

    static void Inventory()
    {
        Add<GunRatate>("Gun");
        Add<AudioListener>("Camera");
    }

    static void Level()
    {
        GameMaster1 master = Add<GameMaster1>("GameMaster1");
        master.gameObject.AddComponent<AudioSource>();
        master.GamePlayPanel = New("GamePlayPanel");
        master.PausePanel = New("PausePanel", false);
        master.GameOverPanel = New("GameOverPanel", false);
        master.LevelCompletPanel = New("LevelCompletPanel", false);
        master.LoadingSplash = New("LoadingSplash");
        master.TimerTex = Add<Text>("TimerText");
        master.damageText = Add<Text>("DamageText");
        master.scoreText = Add<Text>("PauseScoreText");
        Add<ScoreManager>("ScoreManager").scoreText = Add<Text>("ScoreText");
        Add<PlayerWeapons>("PlayerWeapons");
        Add<GunLockManagemnt>("GunLockManagemnt").weaponObje = new[] { Add<WeaponBehavior>("Weapon0"), Add<WeaponBehavior>("Weapon1"), Add<WeaponBehavior>("Weapon2") };
        Add<AudioListener>("Camera");
    }
}
