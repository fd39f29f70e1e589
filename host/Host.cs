/*
 * Stands in for Unity's scene files and player. Register maps each scene name to a builder method,
 * and Engine.Load runs the chosen builder. Each console line then becomes input for one or more
 * engine frames. The builders create GameObjects with Make, attach the game's components and fill
 * their serialized fields by hand, as an inspector would. PlayGame also registers the pooled
 * prefabs as factory methods. Register must run before the first Load, because Load indexes
 * Engine.scenes by name and an unknown name throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part. Builds each scene's objects from the scripts, as the scene files
/// would, runs frames and turns typed commands into input.
/// </summary>
public static class Host
{
    /// <summary>
    /// Starts in the scene named by the first argument, or Splash when there is none. It then reads
    /// one command per line until Application.quitting is set or ReadLine returns null at the end
    /// of input.
    /// </summary>
    public static void Main(string[] args)
    {
        Register();
        Engine.Load(args.Length > 0 ? args[0] : "Splash");
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>
    /// tap, key NAME, click NAME or wait N.
    /// </summary>
    public static void Run(string command)
    {
        // Empty entries are dropped, so repeated spaces are harmless. A blank line gives no words,
        // FirstOrDefault yields null and no case runs, just as with an unknown command.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            // The press and the release go to two separate frames, so scripts see mouseDown on one
            // frame and mouseUp on the next.
            case "tap":
                Input.mouseDown = true;
                Engine.Frame();
                Input.mouseUp = true;
                Engine.Frame();
                break;
            case "key":
                // The name must match a KeyCode member exactly, or Enum.Parse throws. A missing
                // second word throws IndexOutOfRangeException, here and in click and wait.
                Input.key = Enum.Parse<KeyCode>(words[1]);
                Engine.Frame();
                break;
            case "click":
                Input.button = words[1];
                Engine.Frame();
                break;
            case "wait":
                // For example, wait 3 runs three frames, while zero or a negative count runs none.
                // The loop stops early once Application.quitting is set.
                for (int i = int.Parse(words[1]); i > 0 && !Application.quitting; i--) Engine.Frame();
                break;
        }
    }

    public static void Register()
    {
        // These keys are the names that Load receives, and they are case-sensitive: demo and game
        // are lowercase.
        Engine.scenes["Splash"] = Splash;
        Engine.scenes["Home"] = Home;
        Engine.scenes["PlayGame"] = PlayGame;
        Engine.scenes["demo"] = Demo;
        Engine.scenes["game"] = Game;
    }

    static void Splash()
    {
        Make("SplashManager").AddComponent<SplashManager>().nextLevel = "Home";
        Make("SDKManager").AddComponent<SDKManager>().appID = "jump_app";
    }

    static void Home()
    {
        Make("AudioControl").AddComponent<AudioControl>();
        Make("Home").AddComponent<MainHoomeControl>();
    }

    static void Demo()
    {
        var demo = Make("Demo").AddComponent<DemoScript>();
        MakeButton("Play", null, demo.gamePlayOnclick);
    }

    static void Game()
    {
        var play = Make("GamePlay").AddComponent<GamePlay>();
        // While a scene builds, Engine.Enable returns at once, so SetActive(false) only clears
        // activeSelf. Load then sends no Awake or OnEnable to these hidden objects.
        play.loadingTH2 = Make("LoadingTH2");
        play.loadingTH2.SetActive(false);
        play.loadingTH3 = Make("LoadingTH3");
        play.loadingTH3.SetActive(false);
        MakeButton("TH1", null, play.loadAndShowAdsTH1);
        MakeButton("LoadTH2", null, play.loadAdsTH2);
        MakeButton("ShowTH2", null, play.showAdsTH2);
        MakeButton("LoadTH3", null, play.loadAdsTH3);
        MakeButton("ShowTH3", null, play.showAdsTH3);
    }

    static void PlayGame()
    {
        var cam = Make("Camera");
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<cameraControl>();
        Make("GameManage").AddComponent<GameManage>();

        // The Rigidbody2D goes on the holder at y = -0.3. PlayerControl, its collider and its
        // renderer go on the child body, which is scaled to 0.35.
        var holder = Make("Player", null, 0, -0.3f);
        var body = Scale(Make("player", holder.transform), 0.35f, 0.35f);
        var player = body.AddComponent<PlayerControl>();
        player._rig = holder.AddComponent<Rigidbody2D>();
        player._rig.gravityScale = 2;
        player._vel = new Vector2(0, 11);
        player._box = body.AddComponent<BoxCollider2D>();
        player._render = body.AddComponent<SpriteRenderer>();
        player.effNormal = Make("effNormal", body.transform);
        player.effItem = Make("effItem", body.transform);
        player.effItem.SetActive(false);

        player.QuadItem = Make("QuadItem");
        player.QuadItem.AddComponent<QuadItemControl>()._ren = player.QuadItem.AddComponent<SpriteRenderer>();
        player.QuadItem.SetActive(false);
        player._renderGradient = Make("Gradient").AddComponent<SpriteRenderer>();

        player.PanelPlay = Make("PanelPlay");
        var score = Make("Score", player.PanelPlay.transform);
        score.AddComponent<ScoreControl>()._Lb = score.AddComponent<UILabel>();
        player.PanelOver = Make("PanelOver");
        var over = player.PanelOver.AddComponent<GameoverControl>();
        over._lbScore = Make("OverScore", player.PanelOver.transform).AddComponent<UILabel>();
        over._lbBest = Make("Best", player.PanelOver.transform).AddComponent<UILabel>();
        // Each button on the game-over panel calls a PlayerControl method, and the Ads button is
        // also handed to GameoverControl.
        MakeButton("Replay", player.PanelOver.transform, player.RePlay);
        MakeButton("Home", player.PanelOver.transform, player.BackToHome);
        MakeButton("Rate", player.PanelOver.transform, player.Rate);
        over.Ads = MakeButton("Ads", player.PanelOver.transform, player.Spawm);
        player.PanelOver.SetActive(false);

        foreach (var x in new[] { -3.3f, 3.3f })
        {
            var wall = Scale(Make("Border", null, x, 0), 1, 20);
            wall.tag = "Border";
            wall.AddComponent<BoxCollider2D>();
        }
        var bg = Make("ScrollBg");
        bg.AddComponent<ScrollBg>()._ren = bg.AddComponent<Renderer>();
        var audio = Make("AudioBg");
        var bars = audio.AddComponent<AudioBgControl>();
        bars._mat = new Material();
        // Makes five bars, i = 0 to 4, at x = i - 2 (that is -2, -1, 0, 1, 2) and y = -4.5 under
        // AudioBg.
        bars._bg = Enumerable.Range(0, 5).Select(i => Make("Bar" + i, audio.transform, i - 2, -4.5f).transform).ToArray();

        // Each pool key maps to a factory that builds one fresh instance. effShape and polygol
        // share Particle and differ only in the object name.
        PoolManager.Pools["game"] = new SpawnPool(new Dictionary<string, Func<GameObject>>
        {
            ["ground"] = Ground,
            ["efNoMeo"] = NoMeo,
            ["effShape"] = () => Particle("effShape"),
            ["circle"] = Circle,
            ["polygol"] = () => Particle("polygol"),
            ["effdie"] = EffDie,
        });
    }

    static GameObject Ground()
    {
        var ground = Make("ground");
        ground.tag = "ground";
        ground.layer = 8;
        ground.AddComponent<BoxCollider2D>();
        ground.AddComponent<SpriteRenderer>();
        var control = ground.AddComponent<GroundControl>();
        control.speed = 1.5f;
        // The check points sit half a unit right and left of the ground in its local space, so
        // they follow its scale. Index 0 is right and index 1 is left.
        control._checkPoint = new[] { Make("right", ground.transform, 0.5f, 0).transform, Make("left", ground.transform, -0.5f, 0).transform };
        control._itemObject = Make("item", ground.transform);
        control._itemObject.tag = "item";
        control._itemObject.layer = 8;
        control._itemObject.AddComponent<BoxCollider2D>().isTrigger = true;
        var spin = Scale(Make("spin", control._itemObject.transform), 0.4f, 0.4f);
        spin.AddComponent<Renderer>();
        spin.AddComponent<itemControl>()._rig = spin.AddComponent<Rigidbody>();
        return ground;
    }

    static GameObject NoMeo()
    {
        var eff = Make("efNoMeo");
        eff.AddComponent<SpriteRenderer>();
        var anim = eff.AddComponent<AnimationIgnoreTimescale>();
        anim._ani = eff.AddComponent<Animator>();
        anim._animationName = "NoMeo";
        // The effect despawns itself after this delay: 0.5 seconds here, against 1 second for the
        // particle effects.
        eff.AddComponent<DespawmDelayTime>().delaytime = 0.5f;
        return eff;
    }

    static GameObject Particle(string name)
    {
        var eff = Make(name);
        eff.AddComponent<IgnoreTimeScaleParticle>()._parti = eff.AddComponent<ParticleSystem>();
        eff.AddComponent<DespawmDelayTime>().delaytime = 1;
        return eff;
    }

    static GameObject Circle()
    {
        var eff = Make("circle");
        eff.AddComponent<effDistortionControl>()._mat = eff.AddComponent<SpriteRenderer>().material;
        return eff;
    }

    static GameObject EffDie()
    {
        var eff = Make("effdie");
        var burst = Make("burst", eff.transform).AddComponent<RannoStart>();
        burst._mat = burst.gameObject.AddComponent<SpriteRenderer>().material;
        burst._no = Enumerable.Range(0, 3).Select(i => Make("piece" + i, eff.transform)).ToArray();
        foreach (var piece in burst._no) piece.SetActive(false);
        return eff;
    }

    /// <summary>
    /// The parent is set while the object is still at the origin, and the parent setter keeps world
    /// position. x and y therefore take effect only through the next line, relative to the parent.
    /// For example, Make("right", ground.transform, 0.5f, 0) lands 0.5 local units right of the
    /// ground.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Keeps z at 1 and returns the same object, so the call can wrap a Make call.
    /// </summary>
    static GameObject Scale(GameObject go, float x, float y)
    {
        go.transform.localScale = new Vector3(x, y, 1);
        return go;
    }

    /// <summary>
    /// The handler is assigned, not added, so it replaces any earlier one.
    /// </summary>
    static GameObject MakeButton(string name, Transform parent, Action onClick)
    {
        var go = Make(name, parent);
        go.AddComponent<Button>().onClick = onClick;
        return go;
    }
}
