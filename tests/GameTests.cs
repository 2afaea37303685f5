using System.Linq;
using admob;
using I2.Loc;
using StartApp;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and the scripts keep global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays each part of the game through the example's commands, on the scenes the example builds.
/// </summary>
public class GameTests
{
    // Every test begins on Splash with no saved prefs, normal time, English and watched videos.
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        LocalizationManager.CurrentLanguage = "English";
        Advertisement.nextResult = ShowResult.Finished;
        // LevelNumberM is a static field that survives scene loads, so a value set by one test
        // would leak into the next.
        LockingManagementMountain.LevelNumberM = 0;
        Program.Start();
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    static GameObject Obj(string name) => Engine.gameObjects.First(g => g.name == name);
    static bool On(string name) => Obj(name).activeSelf;
    static string Text(string name) => Obj(name).GetComponent<Text>().text;
    static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    static AudioSource[] Sources => (AudioSource[])UnityEngine.Object.FindObjectsOfType(typeof(AudioSource));
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void SplashInitialisesAdsThenLoadsMainMenuAfterOneSecond()
    {
        // Using up the video and the StartApp ad before a second Start shows that loading Splash
        // makes them ready again, rather than the constructor's Start having left them ready.
        Advertisement.Show("used", null);
        StartAppWrapper.showAd();
        Program.Start();
        Assert.True(Advertisement.IsReady("rewardedVideoZone"));
        Assert.True(StartAppWrapper.adLoaded);
        // 0.9 s is 54 frames and 0.2 s is twelve more, so the switch to MainMenu must fall between
        // them.
        Run("wait 0.9");
        Assert.Equal("Splash", Scene);
        Run("wait 0.2");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MainMenuPutsUpItsBannersAndTakesDownTheOthers()
    {
        // The seeded defaultBanner and whatever LoadScene puts up must both be gone after the
        // return to MainMenu, leaving only the menu's two native banners.
        Admob.Instance().banners.Add("defaultBanner");
        Run("load MainMenu", "click LockingManagementModren LoadScene City", "load MainMenu");
        Assert.Equal(new[] { "Native1", "Native2" }, Admob.Instance().banners.OrderBy(b => b));
    }

    [Fact]
    public void EscapeOpensTheQuitDialogNoClosesItYesQuits()
    {
        Run("load MainMenu", "key Escape");
        Assert.True(On("Escape"));
        Assert.False(On("Setting"));
        Assert.All(Sources, s => Assert.True(s.mute));
        // Closing the dialog with No is expected to show exactly one StartApp interstitial.
        int shown = StartAppWrapper.adsShown;
        Run("click MenuManager No");
        Assert.All(Sources, s => Assert.False(s.mute));
        Assert.Equal(shown + 1, StartAppWrapper.adsShown);
        Run("click MenuManager yes");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void QuitDialogMutesOnlyWhenSoundAndMusicAreBothOn()
    {
        Run("pref MusicOn False", "load MainMenu", "key Escape");
        Assert.True(On("Escape"));
        Assert.All(Sources, s => Assert.False(s.mute));
    }

    [Fact]
    public void StoreLinksOpenTheStore()
    {
        Run("load MainMenu", "click MenuManager Rateus");
        Assert.EndsWith("details?id=com.example.safarihunting", Application.openedURL);
        Run("click MenuManager MoreGames");
        Assert.EndsWith("developer?id=Example+Games", Application.openedURL);
        Run("load Mountain", "click GameMaster1 RateUS");
        Assert.EndsWith("details?id=com.example.stuntdrive", Application.openedURL);
    }

    [Fact]
    public void ShowroomTurnsTheGunEachFrame()
    {
        Run("load MainMenu", "click MenuManager Showroom", "wait 1");
        Assert.Equal("Inventory", Scene);
        // The click's own frame applies the Inventory load and gives the gun its first Update, and
        // "wait 1" adds 60 more. That makes 61 turns of 0.5 degrees each, checked to three
        // decimals.
        Assert.Equal(0.5f * 61, Get<GunRatate>().transform.eulerAngles.y, 3);
    }

    [Fact]
    public void WatchedRewardedVideoAddsTwoHundredAndSaves()
    {
        // The saved 100 plus 200 for a finished video gives 300, both in the score and in the
        // pref.
        Run("pref HightScore 100", "load MainMenu", "click MenuManager ShowRewardedAd");
        Assert.Equal(300, Get<ScoreManager>().score);
        Assert.Equal(300, PlayerPrefs.GetInt("HightScore"));
    }

    [Fact]
    public void SkippedVideoGrantsNothingAndNoneReadyShowsTheNotice()
    {
        // The skipped video uses up the one ready video, so the second click finds none ready and
        // the ChekConnection notice comes up.
        Run("pref HightScore 100", "load MainMenu", "set Advertisement nextResult Skipped", "click MenuManager ShowRewardedAd");
        Assert.Equal(100, Get<ScoreManager>().score);
        Assert.False(On("ChekConnection"));
        Run("click MenuManager ShowRewardedAd");
        Assert.True(On("ChekConnection"));
    }

    [Fact]
    public void SoundAndMusicToggles()
    {
        Run("load MainMenu");
        AudioSource music = Obj("MusicManager").GetComponent<AudioSource>();
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Run("click MusicManager SoundOnOff", "click MusicManager MusicOnOff");
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.True(On("SoundOff") && On("MusicOff") && !On("SoundOn") && !On("MusicOn"));
        Assert.False(Get<AudioListener>().enabled);
        Assert.False(music.isPlaying);
        Run("click MusicManager SoundOnOff", "click MusicManager MusicOnOff");
        Assert.True(Get<AudioListener>().enabled);
        Assert.True(music.isPlaying);
        Assert.True(On("SoundOn") && On("MusicOn"));
    }

    [Fact]
    public void MusicManagerNormalisesAnOddFlagToTrueAndKeepsFalse()
    {
        Run("pref MusicOn maybe", "pref SoundOn False", "load MainMenu");
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
    }

    [Fact]
    public void DropdownFollowsTheLanguageAndSetsIt()
    {
        Run("set LocalizationManager CurrentLanguage French", "load MainMenu");
        Assert.Equal(2, Get<Dropdown>().value);
        Run("set Dropdown value 3", "click SelectLanguage languageSelect");
        Assert.Equal("Portuguese", LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void SelectLanguageLeavesTheDropdownForAnUnknownLanguage()
    {
        // These objects join the live Splash scene outside any builder. The set command's frame
        // then sends them Awake, Start and Update, and the unknown language must leave the value 4
        // alone.
        Dropdown dropdown = new GameObject("Dropdown").AddComponent<Dropdown>();
        dropdown.value = 4;
        new GameObject("Language").AddComponent<SelectLanguage>().D = dropdown;
        Run("set LocalizationManager CurrentLanguage Klingon");
        Assert.Equal(4, dropdown.value);
    }

    [Fact]
    public void ScoreStartsFromTheSavedOneShowsAndSaves()
    {
        // 50 + 25 gives 75, then 75 - 10 gives 65, which the pref must also hold.
        Run("pref HightScore 50", "load MainMenu", "click ScoreManager AddScore 25");
        Assert.Equal("75", Text("ScoreText"));
        Run("click ScoreManager MinusScore 10");
        Assert.Equal("65", Text("ScoreText"));
        Assert.Equal(65, PlayerPrefs.GetInt("HightScore"));
    }

    [Fact]
    public void ChoosingALevelStoresItAndLoadsInventory()
    {
        // Each row holds the component type, the object-name prefix, the method, the static level
        // field, then the expected mode and scene prefs.
        foreach (var (type, world, choose, number, mode, scene) in new[] {
            ("LockingManagementMountain", "Mountain", "LoadMountainLevel", "LevelNumberM", "notModern", "Mountain"),
            ("LockingManagementDesert", "Desert", "LoadDesertLevel", "LevelNumber", "notModern", "Desert"),
            ("LockingManagementJungle", "Jungle", "LoadJungleLevel", "LevelNumberJ", "notModern", "Jungle"),
            ("LockingManagementAncient", "Ancient", "LoadLevel1", "LevelNumberAncient", "ancient", "Temple"),
            ("LockingManagementModren", "Modern", "LoadLevel1", "LevelNumberMMD", "modernDay", "City"),
            ("LockingManagementModrenNight", "ModernNight", "LoadLevel1", "LevelNumberMMN", "modernNight", "NightCity") })
        {
            Run("load MainMenu");
            // Taken before the click, because a click whose frame loads Inventory clears
            // Engine.gameObjects; the kept reference still reads activeSelf afterwards.
            GameObject loading = Obj(world + "Loading");
            // The argument 3 reaches the method as an int, and the static field read below must
            // equal it.
            Run($"click {type} {choose} 3");
            Assert.True(loading.activeSelf);
            Assert.Equal(3, typeof(MenuManager).Assembly.GetType(type).GetField(number).GetValue(null));
            Assert.Equal(mode, PlayerPrefs.GetString("mode"));
            if (choose == "LoadLevel1")
            {
                // For the three worlds chosen by LoadLevel1, 30 frames pass, the video must be
                // used up, and the scene comes from a separate LoadScene click. Only the Ancient
                // one puts up no Native3 banner.
                Run("wait 0.5");
                Assert.False(Advertisement.IsReady("video"));
                Run($"click {type} LoadScene {scene}");
                Assert.Equal(type != "LockingManagementAncient", Admob.Instance().banners.Contains("Native3"));
            }
            Assert.Equal(scene, PlayerPrefs.GetString("scene"));
            Assert.Equal("Inventory", Scene);
        }
    }

    [Fact]
    public void LevelScreensUnlockByTheirOwnKeyPrefix()
    {
        Run("load MainMenu");
        foreach (var (world, key) in new[] { ("Mountain", "ML"), ("Desert", "L"), ("Jungle", "JL"), ("Ancient", "AL"), ("Modern", "MMLD"), ("ModernNight", "MMLN") })
        {
            Assert.True(!On(world + "Level1") && On(world + "Lock1"));
            // Setting the key prefix plus 2 to 1 must unlock the first level button and hide its
            // lock, while the second stays locked. "wait 0.02" is one frame, enough for one Update
            // to read the pref.
            Run($"pref {key}2 1", "wait 0.02");
            Assert.True(On(world + "Level1") && !On(world + "Lock1"));
            Assert.True(!On(world + "Level2") && On(world + "Lock2"));
        }
    }

    [Fact]
    public void MountainDesertJungleRefreshOnlyWhileTheirSelectionIsActive()
    {
        Run("load MainMenu");
        foreach (var (world, key) in new[] { ("Mountain", "ML"), ("Desert", "L"), ("Jungle", "JL") })
        {
            // Only the Selection object goes inactive; the screen component lives on its own
            // object and stays active. So the buttons stay unchanged because of the inactive
            // Selection alone, and they update one frame after it is back.
            Obj(world + "Selection").SetActive(false);
            Run($"pref {key}2 1", "wait 0.02");
            Assert.False(On(world + "Level1"));
            Obj(world + "Selection").SetActive(true);
            Run("wait 0.02");
            Assert.True(On(world + "Level1"));
        }
    }

    [Fact]
    public void PanelSwitchPlaysExitThenHides()
    {
        // "Panel" is passed as the GameObject of that name. It is still on after the click's frame
        // and 15 more, and off after 6 more.
        Run("load MainMenu", "click PanelSwitching Swape Panel");
        Assert.Equal("exit", Get<Animation>().clipPlayed);
        Run("wait 0.25");
        Assert.True(On("Panel"));
        Run("wait 0.1");
        Assert.False(On("Panel"));
    }

    [Fact]
    public void WeaponsFromTheSavedKeysOwnedOnlyWhenExactlyOne()
    {
        // currentWeapon 2 yields firstWeapon 3. Of the per-weapon keys, 1 makes Weapon0 owned, 2
        // leaves Weapon2 not owned, and the missing currentWeapon1 reads 0, so Weapon1 is not
        // owned either.
        Run("pref currentWeapon 2", "pref currentWeapon0 1", "pref currentWeapon2 2", "load Mountain");
        Assert.Equal(3, Get<PlayerWeapons>().firstWeapon);
        Assert.Equal(new[] { true, false, false }, Get<GunLockManagemnt>().weaponObje.Select(w => w.haveWeapon));
    }

    [Fact]
    public void HudCountsDownFrom1640WithDamageAndMusic()
    {
        Run("pref MusicOn True", "load Mountain");
        // 16:40 is 1000 seconds; after one second of frames the shown time must be 16:39.
        Assert.Equal("16:40", Text("TimerText"));
        Assert.Equal("100", Text("DamageText"));
        Assert.True(Get<GameMaster1>().GetComponent<AudioSource>().isPlaying);
        Run("wait 1");
        Assert.Equal("16:39", Text("TimerText"));
        // The set's own frame runs one Update after TimeLeft becomes 119.6, so the text shows that
        // value less one frame.
        Run("set GameMaster1 TimeLeft 119.6");
        Assert.Equal("02:00", Text("TimerText"));
    }

    [Fact]
    public void PauseShowsTheScoreAndResumeGoesBackToPlay()
    {
        Run("pref HightScore 40", "load Mountain", "click GameMaster1 PausedHere");
        Assert.True(On("PausePanel"));
        Assert.Equal("40", Text("PauseScoreText"));
        Assert.All(Sources, s => Assert.True(s.mute));
        Assert.Equal(0.2f, Time.timeScale);
        Run("click GameMaster1 Resume");
        Assert.True(On("GamePlayPanel") && !On("PausePanel"));
        Assert.All(Sources, s => Assert.False(s.mute));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GameOverAfterTwoSecondsMutesOnce()
    {
        // The name string picks the StartCoroutine(string) overload. The click's frame plus 114
        // frames (115 in all) leave the panel off, and 12 more turn it on. Level builds a single
        // AudioSource, so unmuting it once and finding it still unmuted after that frame shows the
        // game does not mute it again.
        Run("load Mountain", "click GameMaster1 StartCoroutine WaitFroWhileOver", "wait 1.9");
        Assert.False(On("GameOverPanel"));
        Run("wait 0.2");
        Assert.True(On("GameOverPanel"));
        Assert.Equal(0.2f, Time.timeScale);
        Assert.All(Sources, s => Assert.True(s.mute));
        Run("set AudioSource mute False");
        Assert.All(Sources, s => Assert.False(s.mute));
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextMountainButton()
    {
        // LoadMountainLevel 1 sets the Mountain level to 1. Completing it and going back to the
        // menu must leave the next button unlocked and the one after it still hidden.
        Run("load MainMenu", "click LockingManagementMountain LoadMountainLevel 1", "load Mountain",
            "click GameMaster1 StartCoroutine WaitFroWhile", "wait 2.1");
        Assert.True(On("LevelCompletPanel"));
        Run("click GameMaster1 MenuBack");
        Assert.True(On("MountainLevel1") && !On("MountainLock1"));
        Assert.False(On("MountainLevel2"));
    }

    [Fact]
    public void GameMaster1RulesResumeOnlyFromPauseMusicByFlagNoKeyPastLevel27()
    {
        // Resume after game over must not leave the game-over panel. With no MusicOn pref, as
        // DeleteAll left it, the music stays off.
        Run("load Mountain", "click GameMaster1 StartCoroutine WaitFroWhileOver", "wait 2.1", "click GameMaster1 Resume");
        Assert.True(On("GameOverPanel") && !On("GamePlayPanel"));
        Assert.False(Get<GameMaster1>().GetComponent<AudioSource>().isPlaying);
        // With level 28 set directly, completing it must save no key starting with ML.
        LockingManagementMountain.LevelNumberM = 28;
        Run("load Mountain", "click GameMaster1 StartCoroutine WaitFroWhile", "wait 2.1");
        Assert.True(On("LevelCompletPanel"));
        Assert.DoesNotContain(PlayerPrefs.entries.Keys, k => k.StartsWith("ML"));
    }

    [Fact]
    public void RestartNextAndMenuBack()
    {
        // Each listener is captured before the command that destroys its scene, and disabled
        // first. So the asserts show that Restart and MenuBack turn it back on before leaving.
        Run("load MainMenu", "click LockingManagementMountain LoadMountainLevel 1", "load Desert");
        GameMaster1 first = Get<GameMaster1>();
        AudioListener listener = Get<AudioListener>();
        Run("set AudioListener enabled False", "click GameMaster1 Restart");
        Assert.True(listener.enabled);
        Assert.Equal("Desert", Scene);
        Assert.NotSame(first, Get<GameMaster1>());
        Run("click GameMaster1 Next");
        Assert.Equal(2, Get<GameMaster1>().level);
        listener = Get<AudioListener>();
        Run("click GameMaster1 PausedHere", "set AudioListener enabled False", "click GameMaster1 MenuBack");
        Assert.True(listener.enabled);
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void InLevelSettingsStopAndRestore()
    {
        // Settings stop time entirely (0), unlike pause's 0.2; both SettingBackClicked and
        // Continue restore 1.
        Run("load Mountain", "click GameMaster1 SettingClicked");
        Assert.Equal(0, Time.timeScale);
        Assert.All(Sources, s => Assert.True(s.mute));
        Run("click GameMaster1 SettingBackClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.All(Sources, s => Assert.False(s.mute));
        Run("click GameMaster1 SettingClicked", "click GameMaster1 Continue");
        Assert.Equal(1, Time.timeScale);
    }
}
