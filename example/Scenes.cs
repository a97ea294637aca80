// Does Unity's part: builds scenes 0 (menu), 1 (forest) and 2 (loading) in code from the game's scripts,
// with their fields set as the inspector would set them. No scene files and no art.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register() => SceneManager.scenes.AddRange(new Action[] { Menu, Forest, Loading });

    // The inspector: sets the named fields of a component, in name, value pairs.
    public static void Set(object target, params object[] namesAndValues)
    {
        // Fields are looked up by name on the component's runtime type, public or not, but a
        // private field declared in a base class is not found; a missing name leaves GetField null
        // and SetValue throws.
        for (int i = 0; i < namesAndValues.Length; i += 2)
            target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, namesAndValues[i + 1]);
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name);
        // The parent is set before the position, so x and y are world coordinates, which the
        // position setter turns into an offset from the parent.
        g.transform.SetParent(parent?.transform);
        g.transform.position = new Vector2(x, y);
        g.SetActive(active);
        return g;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    static Button Button(string name, GameObject parent, params Action[] onClick)
    {
        var b = Obj(name, parent).AddComponent<Button>();
        // Listeners run in the order given when the button is pressed, e.g. Play calls
        // SceneLoader(2) before Play_Click_SFX.
        foreach (var call in onClick) b.onClick.AddListener(call);
        return b;
    }

    // A menu button: an Image and a child label; returns the label.
    static TextMeshProUGUI Labeled(string name, GameObject parent, string label, params Action[] onClick)
    {
        var b = Button(name, parent, onClick);
        b.gameObject.AddComponent<Image>();
        return Text("Label", b.gameObject, label);
    }

    static void Menu()
    {
        var menu = Obj("Menu");
        var main = menu.AddComponent<MainSceneManager>();
        var language = menu.AddComponent<LanguageManager>();
        var music = Obj("Music").AddComponent<AudioSource>();
        var panel = Obj("SoundPanel");
        var system = panel.AddComponent<GameSystemManager>();
        var sfx = Obj("ButtonsSFX").AddComponent<ButtonsSFX>();
        var sfxSource = sfx.gameObject.AddComponent<AudioSource>();
        Set(sfx, "audioSource", sfxSource, "Click_Button_SFX", new AudioClip { name = "Click" }, "Cancel_Button_SFX", new AudioClip { name = "Cancel" });
        var background = Obj("Background");
        Set(background.AddComponent<Scroller>(), "rawImage", background.AddComponent<RawImage>(), "x", 0.1f, "y", 0f);

        // Test is left out of this array and of every array handed to LanguageManager below.
        var mainMenu = new[]
        {
            Labeled("Play", menu, "Play", () => main.SceneLoader(2), sfx.Play_Click_SFX),
            Labeled("Options", menu, "Options", () => panel.SetActive(true)),
            Labeled("Exit", menu, "Exit", main.ExitGame),
        };
        Labeled("Test", menu, "Test", main.Testing);
        var english = Labeled("English_BT", menu, "English", language.Get_Language, () => language.MarkLanguage(0));
        var french = Labeled("French_BT", menu, "French", language.Get_Language, () => language.MarkLanguage(1));
        english.name = "English";
        french.name = "French";

        Set(system, "Music_aud", music, "SFX_aud", sfxSource);
        var title = Text("Title", panel, "Options");
        // The cast on the first tuple types the array as (string, Action<float>), so the other
        // method groups convert too. ToList runs the lazy Select here, creating for each name a
        // slider wired to its method, a value text such as MasterValue, and the fields such as
        // Master_SL and Master_value_TM; the list keeps the slider labels.
        var sound = new[] { ("Master", (Action<float>)system.ChangeMaster), ("Music", system.ChangeMusic), ("SFX", system.ChangeSFX) }.Select(s =>
        {
            var slider = Obj(s.Item1, panel).AddComponent<Slider>();
            slider.onValueChanged.AddListener(s.Item2);
            Set(system, s.Item1 + "_SL", slider, s.Item1 + "_value_TM", Text(s.Item1 + "Value", panel));
            return Text("Label", slider.gameObject, s.Item1);
        }).ToList();
        // The Sound array ends with six labels: the three slider labels, then Apply, Reset and
        // Cancel.
        sound.Add(Labeled("Apply", panel, "Apply", system.ApplySoundChanges, () => panel.SetActive(false)));
        sound.Add(Labeled("Reset", panel, "Reset", system.ResetSound, system.SetupSliders));
        sound.Add(Labeled("Cancel", panel, "Cancel", system.CancelSoundSave, sfx.Play_Cancle_SFX, () => panel.SetActive(false)));

        // Languages_BT holds the two Buttons, reached as the parents of the English and French
        // labels; Show prints Image sprites by name, so Blue and Grey are the names that appear
        // there.
        Set(language, "MainMenu", mainMenu, "Options", new[] { title }, "Sound", sound.ToArray(),
            "Language", new[] { Text("LanguageTitle", menu, "Language") }, "Credits", new[] { Text("Credits", menu, "A game by the Slider little theme team") },
            "Languages_BT", new[] { english, french }.Select(l => l.transform.parent.GetComponent<Button>()).ToArray(),
            "spriteBlue", new Sprite { name = "Blue" }, "spriteGrey", new Sprite { name = "Grey" });
    }

    static void Forest()
    {
        var hud = Obj("HUD");
        var ui = hud.AddComponent<UIGameHandler>();
        var main = hud.AddComponent<MainSceneManager>();
        // The pause menu, game-over screen, wave banner and green plot marker start inactive; the
        // build panel is a root object that also starts inactive.
        var pause = Obj("PauseMenu", hud, active: false);
        var gameOver = Obj("GameOverUI", hud, active: false);
        var banner = Obj("WaveBanner", hud, active: false);
        var plotGreen = Obj("PlotGreen", hud, active: false);
        var build = Obj("BuildTowers", active: false);
        Set(ui, "lives_TM", Text("Lives", hud), "Hcoins_TM", Text("Hcoins", hud), "wave_TM", Text("Wave", hud), "waveNumberTM", Text("WaveNumber", banner),
            "pauseMenuBlock_obj", pause, "gameOverBlock_obj", Obj("GameOverBlock", hud, active: false), "wavePanel_obj", Obj("WavePanel", hud, active: false),
            "buildTowers_obj", build, "gameOverUI_obj", gameOver, "plotGreen_obj", plotGreen, "wave_obj", banner);
        Button("Pause", hud, () => ui.SetTime(0), ui.EnablePauseMenuBlock);
        Button("Speed1", hud, () => ui.SetTime(2));
        Button("Speed2", hud, () => ui.SetTime(3));
        // Resume and Home sit under PauseMenu, and Restart, Menu and Ads under GameOverUI, so
        // Press finds none of them while those parents are inactive.
        Button("Resume", pause, () => ui.SetTime(1), ui.DisablePauseMenuBlock);
        Button("Home", pause, main.ReturnToMainScene);
        Button("Restart", gameOver, main.GoToForestScene);
        Button("Menu", gameOver, main.GoToMainScene);
        Button("Ads", gameOver, ui.PlayADS);

        // Plots and the test spot stand at least 1.5 from the path; the spawner out of every tower's range.
        var plots = Obj("Plots");
        var block = Obj("Block", build);
        var plot = new[] { (-4, 2), (2, -2), (4, -2), (-2, -2) }.Select((at, i) =>
        {
            // Plots are named 0 to 3 under Plots, and their BoxCollider2D is what Click looks for,
            // e.g. "click Plots/1" reaches the plot at (2, -2).
            var p = Obj(i.ToString(), plots, at.Item1, at.Item2);
            p.AddComponent<BoxCollider2D>();
            Set(p.AddComponent<Plot>(), "Building_Panel", build, "Building_Block", block, "plotGreen_obj", plotGreen);
            return p;
        }).ToArray();
        var way = Obj("Waypoints");
        var path = new[] { (-8, 0), (0, 0), (0, -4), (8, -4) }.Select((at, i) => Obj("W" + i, way, at.Item1, at.Item2).transform).ToArray();
        // The nearest plot, (-4, 2), is about 12.2 from the spawner at (-16, 0), beyond the
        // largest range, 6, which belongs to Sniper.
        var spawner = Obj("EnemySpawner", null, -16, 0);
        // Prefabs stays inactive, so its templates get no Awake, Start, Update or contacts; a
        // clone has no parent and copies the template's own active flag, true for Ant and the
        // towers, so it comes out active.
        var prefabs = Obj("Prefabs", active: false);
        var ant = Obj("Ant", prefabs);
        // The waypoints lie outside the ant, so every clone keeps these same shared Transforms
        // rather than copies.
        Set(ant.AddComponent<Ant>(), "speed", 2f, "wayPoints", path, "isGreenAnt", true, "uIGameHandler", ui);
        ant.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        // Contacts are reported only when at least one of the two boxes has a Rigidbody2D; the
        // ant's 0.5 box meets a 0.2 bullet box when their centres are under 0.35 apart on both
        // axes.
        ant.AddComponent<Rigidbody2D>();
        Set(spawner.AddComponent<EnemySpawner>(), "enemyPrefab", ant, "enemySpawner", spawner);

        var sounds = Obj("SoundEffects").AddComponent<SoundEffects>();
        Set(sounds, "src", sounds.gameObject.AddComponent<AudioSource>());
        foreach (var type in new[] { "Archer", "Cannon", "Machine", "Sniper" })
            Set(sounds, $"shoot_{type}_SFX", new AudioClip { name = type + "Shoot" });
        // Each entry is name, range, fire rate and tower type; the type is one of the four
        // shot-sound names above or empty.
        var towers = new[]
        {
            ("Archer", 3f, 1f, "Archer"), ("Cannon", 3f, 0.5f, "Cannon"), ("CannonBomb", 3f, 0.5f, ""),
            ("HoneyThrower", 2.5f, 1f, ""), ("MachineBee", 2.5f, 4f, "Machine"), ("Sniper", 6f, 0.3f, "Sniper"),
            ("HoneyProducer", 2f, 0.5f, ""), ("AirBee", 3.5f, 1.5f, ""), ("NetTrap", 2f, 0.5f, ""),
        }.Select(t => Tower(t.Item1, t.Item2, t.Item3, t.Item4, prefabs, ui, spawner.transform, sounds)).ToArray();

        var smoke = Obj("BuildSmoke", active: false);
        smoke.AddComponent<BuildEffect>();
        var builder = build.AddComponent<BuildTower>();
        Set(builder, "towers", towers, "plots_obj", plot, "uIGameHandler", ui, "plotGreen_obj", plotGreen, "buildSmoke_PS", smoke.AddComponent<ParticleSystem>());
        for (int i = 0; i < towers.Length; i++)
        {
            // A copy per pass is needed: otherwise the lambdas would share i and all build tower
            // 9, one past the last index, once the loop ends.
            int towerNo = i;
            Button(towers[i].name, build, () => builder.Build(towerNo));
        }
        Button("Cancel", build, builder.Cancle);

        var spot = Obj("TestSpot", null, -4, -2);
        Set(spot.AddComponent<TestingScript>(), "tower", towers[0], "_name", "TestSpot");
        spot.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        spot.AddComponent<BoxCollider2D>();
        Set(Obj("Grid", null, -8, 7).AddComponent<GridConstructor>(), "plotPrefab", Obj("Tile", prefabs), "x_size", 3f, "y_size", 2f);
    }

    static GameObject Tower(string name, float range, float fireRate, string type, GameObject prefabs, UIGameHandler ui, Transform spawner, SoundEffects sounds)
    {
        // Children are placed while the template sits at (0, 0), so Sell at (-0.5, 1) and Upgrade
        // at (0.5, 1) become offsets that clones keep wherever they are placed.
        var g = Obj(name, prefabs);
        var tower = g.AddComponent<Tower>();
        var pivot = Obj("Pivot", g);
        var rangeObj = Obj("Range", g, active: false);
        var bullet = Obj("Bullet", g, active: false);
        // The bullet's tower field points inside the template, so Clone remaps it to the clone's
        // own Tower.
        Set(bullet.AddComponent<Bullet>(), "speed", 10, "tower", tower, "uIGameHandler", ui);
        var box = bullet.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(0.2f, 0.2f);
        bullet.AddComponent<Rigidbody2D>();
        var edit = Obj("Edit", g, active: false);
        var sell = Obj("Sell", edit, -0.5f, 1);
        // Sell must declare a field named "is" plus every tower name, e.g. isHoneyProducer, or Set
        // throws.
        Set(sell.AddComponent<Sell>(), "tower", g, "uIGameHandler", ui, "is" + name, true);
        sell.AddComponent<BoxCollider2D>();
        var upgrade = Obj("Upgrade", edit, 0.5f, 1);
        upgrade.AddComponent<Upgrade>();
        upgrade.AddComponent<BoxCollider2D>();
        Set(tower, "pivot", pivot, "range_obj", rangeObj, "bulletShootPostion", Obj("ShootPoint", pivot, 0, 0.5f), "bullet", bullet,
            "edit", edit, "Upgrade", upgrade, "enemySpawner", spawner, "range", range, "rotationSpeed", 5f, "fireRtate", fireRate,
            "rangeSprite", rangeObj.AddComponent<SpriteRenderer>(), "soundEffects", sounds, "towerType", type);
        return g;
    }

    static void Loading()
    {
        var loader = Obj("Loader");
        Set(loader.AddComponent<AsyncLoader>(), "loadingSlider", Obj("LoadingSlider", loader).AddComponent<Slider>(),
            "loadingValue", Text("LoadingValue", loader), "selectScene", 1);
    }
}
