// Scene 0, built in code as the scene would hold it: the scene is the engine's, not rebuilt, and
// the art (meshes, textures, sprites, sounds) is blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scene0
{
    public const float BridgeSpeed = 3;

    public static void Build()
    {
        GameObject soundObject = new GameObject("Sound");
        soundObject.AddComponent<AudioSource>();
        Sound sound = soundObject.AddComponent<Sound>();
        sound.playerDieSound = new AudioClip { name = "die" };
        sound.playerWalkSound = new AudioClip { name = "walk" };
        sound.clickBtnSound = new AudioClip { name = "click" };
        sound.grownSound = new AudioClip { name = "grow" };
        sound.jumpSound = new AudioClip { name = "jump" };

        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<Animator>();
        CharactorControll charactor = player.AddComponent<CharactorControll>();
        charactor.sound = sound;

        AudioSource music = new GameObject("BGM").AddComponent<AudioSource>();
        music.clip = new AudioClip { name = "music" };
        music.loop = true;
        music.Play();
        // Program.Show finds this object by the name ps2 to report and stop its particles, so the
        // name must stay.
        GameObject effect = new GameObject("ps2");
        effect.AddComponent<ParticleSystem>();
        effect.AddComponent<AudioSource>().clip = new AudioClip { name = "perfect" };

        // The MainCamera tag is what Camera.main searches for.
        GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
        cameraObject.transform.position = new Vector3(-5, 10, -5);
        cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<AudioListener>();
        CameraControll cameraControll = cameraObject.AddComponent<CameraControll>();
        cameraControll.speed = 2;
        // Disabled, so the frame loop sends it neither Start nor Update until something enables
        // it.
        cameraControll.enabled = false;

        // Program.Text reads these two labels by the names ScoreText and JumpScoreText.
        Text scoreText = Label("ScoreText", "0");
        Text jumpScoreText = Label("JumpScoreText", "");

        // Named Ground, so Program.NextPlatform, which takes a disabled Base on an object named
        // Cube, never picks it.
        GameObject ground = Platform("Ground", Vector3.zero);
        ground.transform.localScale = new Vector3(1, 2, 1);
        Base groundBase = ground.AddComponent<Base>();
        groundBase.enabled = false;
        // Prefabs: kept below the scene, out of the run; the bridge's position is its place on a
        // platform, and it starts at length 0.
        groundBase.baseGrounds = new List<GameObject> { Platform("Cube A", new Vector3(0, -100, 0)), Platform("Cube B", new Vector3(0, -100, 0)) };
        groundBase.bridge = new GameObject("Bridge");
        groundBase.bridge.transform.position = new Vector3(0.5f, 0.5f, 0);
        groundBase.bridge.transform.localScale = new Vector3(0.1f, 0, 0.1f);
        groundBase.speed = BridgeSpeed;
        groundBase.scoreText = scoreText;
        groundBase.jumpScoreText = jumpScoreText;
        groundBase.textuers = new List<Texture> { new Texture { name = "wood" }, new Texture { name = "stone" }, new Texture { name = "grass" } };
        groundBase.particel = effect;
        groundBase.sound = sound;

        // Program.Ui looks this object up by the UI tag on every use.
        UI ui = new GameObject("UI") { tag = "UI" }.AddComponent<UI>();
        ui.ground = groundBase;
        ui.player = charactor;
        ui.ccl = cameraControll;
        ui.sound = sound;
        ui.startBtn = Label("StartBtn", "", "start").gameObject;
        ui.reStartBtn = Label("RestartBtn", "", "restart").gameObject;
        // Inactive from the start. Program.Settle and Program.Show treat it becoming active as the
        // game being over, and GameObject.Find skips it while it is inactive.
        ui.reStartBtn.SetActive(false);
        ui.btnGroup = new GameObject("BtnGroup");
        ui.highestScore = Label("HighestScore", "", "best").gameObject;
        ui.reLifeBtn = new GameObject("ReLifeBtn");
        ui.coinTxt = Label("CoinTxt", "0").gameObject;
        // No sprite is set here, yet Program.Show prints soundImage.sprite.name, so one of the two
        // sprites below must be assigned before Show runs.
        ui.soundImage = new GameObject("SoundBtn").AddComponent<Image>();
        ui.soundOn = new Sprite { name = "sound on" };
        ui.soundOff = new Sprite { name = "sound off" };
        ui.audioListener = cameraObject.GetComponent<AudioListener>();
        ui.CommentURL = "https://example.com/comment";
        ui.defultTxtChinese = "我在这个小游戏里搭桥过河，你能超过我的分数吗？";
        ui.defultTxtEnglish = "I built bridges in this little game. Can you beat my score?";
        ui.defultTxtJapanese = "この小さなゲームで橋をかけたよ。私のスコアを超えられる？";
        ui.url = "https://example.com/share?text=";

        AdmobInterface admob = new GameObject("Admob").AddComponent<AdmobInterface>();
        admob.bannerID = "banner";
        admob.fullID = "interstitial";
        admob.videoID = "rewarded";
        admob.bannerPosition = AdmobInterface.BannerPosition.BOTTOM_CENTER;
    }

    /// <summary>
    /// The Mesh child is parented while both objects sit at the origin, so its local position is
    /// zero. Moving the platform afterwards carries the child with it; for example, Cube A's mesh
    /// also ends up at (0, -100, 0).
    /// </summary>
    static GameObject Platform(string name, Vector3 position)
    {
        GameObject platform = new GameObject(name);
        GameObject mesh = new GameObject("Mesh");
        mesh.AddComponent<MeshRenderer>();
        mesh.transform.SetParent(platform.transform);
        platform.transform.position = position;
        return platform;
    }

    /// <summary>
    /// Without a key no LocalizationText is added; the text given is the label's starting text.
    /// </summary>
    static Text Label(string name, string text, string key = null)
    {
        GameObject label = new GameObject(name);
        Text component = label.AddComponent<Text>();
        component.text = text;
        if (key != null)
            label.AddComponent<LocalizationText>().key = key;
        return component;
    }
}
