// The host's scene builder: where Unity would load a scene file, it builds that scene's objects in
// code, just the objects and fields that its scripts use. Clips, textures and strings that Unity's
// inspector would set are blank placeholders named after their fields.
using System;
using System.Linq;
using ixbeZa;
using TextFx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each scene method creates objects and components and fills in the scripts' public fields.
/// Loop.Load calls Build with Loop.building set, so Wake returns early and SetActive prints nothing
/// while the scene is built. As a result, every field assigned here is in place before any script's
/// Awake runs.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Game2, Game5_TicTacToe and Game6_Connect4 get only a BackButton, and the two select scenes
    /// add their one script besides. An unknown name builds nothing, leaving the scene empty after
    /// Load has destroyed the old objects.
    /// </summary>
    public static void Build(string name)
    {
        switch (name)
        {
            case "MainMenu": MainMenu(); break;
            case "Game1": Game1(); break;
            case "Game2": case "Game5_TicTacToe": case "Game6_Connect4": Back(); break;
            // Game3_Paint has no pictures. Game4_Coloring gets six blank screen-sized textures,
            // named images0 to images5.
            case "Game3_Paint": Paint(new Texture2D[0]); break;
            case "Game4_Select": Add<Game4_Select>("Game4_Select"); Back(); break;
            case "Game4_Coloring": Paint(Many(6, i => new Texture2D(Screen.width, Screen.height) { name = "images" + i })); break;
            case "Game7_Piano": Game7(); break;
            case "Game8_Emotions": Game8(); break;
            case "Game9_Select": Add<Game9_Select>("Game9_Select"); Back(); break;
            case "Game9_Puzzles": Game9(); break;
            case "Game10_Clock": Game10(); break;
            case "Game11_Domino": Game11(); break;
            case "Game12_Pinball": Game12(); break;
            default: Console.WriteLine("scene " + name + " isn't built"); break;
        }
    }

    /// <summary>
    /// Positions are local: the parent link is made without keeping the world position, so x, y and
    /// z are offsets from the parent. An object made inactive here also takes its children out of
    /// activeInHierarchy.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Puts one new component T on a fresh active object and returns the component, not the object.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component, new() =>
        Obj(name, parent, x, y).AddComponent<T>();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// The make function gets the indices 0 to count − 1. For example, Many(3, f) gives { f(0),
    /// f(1), f(2) }.
    /// </summary>
    static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

    static void Back() => Add<BackButton>("BackButton");

    static void MainMenu()
    {
        GameObject menu = Obj("MainMenu");
        menu.AddComponent<AudioSource>();
        MainMenuScript s = menu.AddComponent<MainMenuScript>();
        s.btnEs = Add<RawImage>("btnEs", null, 760, 100);
        s.btnUsa = Add<RawImage>("btnUsa", null, 960, 100);
        s.btnPt = Add<RawImage>("btnPt", null, 1160, 100);
        s.audioEs = Clip("audioEs");
        s.audioPt = Clip("audioPt");
        s.audioUsa = Clip("audioUsa");
    }

    static void Game1()
    {
        GameObject game = Obj("Game1");
        game.AddComponent<AudioSource>();
        Game1_Script s = game.AddComponent<Game1_Script>();
        s.palanca = Obj("palanca", null, 1600, 600);
        s.palanca.AddComponent<BoxCollider2D>().size = new Vector2(200, 300);
        // posInicial (y 750) sits above the lever's centre at 600, and posFinal (y 250) sits below
        // it.
        s.posInicial = Obj("posInicial", null, 1600, 750).transform;
        s.posFinal = Obj("posFinal", null, 1600, 250).transform;
        s.flecha = Obj("flecha", null, 800, 540);
        // The eight objects are children of flecha, so their positions follow it.
        s.array_objetos = Many(8, i => Add<SpriteRenderer>("objeto" + i, s.flecha).gameObject);
        // The overlay starts inactive, with its text 300 below its centre and its image at the
        // centre.
        s.capaSuperior = Obj("capaSuperior", null, 960, 540, false);
        s.capaSuperiorTexto = Add<Text>("capaSuperiorTexto", s.capaSuperior, 0, -300);
        s.capaSuperiorImagen = Add<Image>("capaSuperiorImagen", s.capaSuperior);
        s.imgMode1 = Add<Image>("imgMode1", null, 100, 900);
        s.imgMode2 = Add<Image>("imgMode2", null, 100, 700);
        s.imgMode3 = Add<Image>("imgMode3", null, 100, 500);
        s.soundPalanca = Clip("soundPalanca");
        s.soundRuleta = Clip("soundRuleta");
        s.touchSound = Clip("touchSound");
        // Touches reach Game1_Script only through the dispatcher, which sends each touch message
        // to this object's scripts.
        Add<TouchDispatcher>("TouchDispatcher").receivers = new[] { game };
        Back();
    }

    static void Paint(Texture2D[] images)
    {
        // MobilePaint is created before Game3, and Load wakes objects in creation order. So
        // MobilePaint's Awake, which sets PaintManager.mobilePaint and fills the canvas, runs
        // before Game3_Script's Awake.
        Add<MobilePaint>("MobilePaint");
        Game3_Script s = Add<Game3_Script>("Game3");
        s.panelSalir = Obj("panelSalir", null, 960, 540, false);
        s.savePhoto = Obj("savePhoto");
        s.images = images;
        Back();
    }

    static void Game7()
    {
        GameObject pantalla = Obj("pantalla", null, 960, 950);
        pantalla.AddComponent<SpriteRenderer>();
        GameObject[] keys = Many(8, i =>
        {
            // Keys are 220 apart starting at x 190: key 1 is at 190 and key 8 at 190 + 7 × 220 =
            // 1730. With 200-wide colliders, this leaves a 20-pixel gap between keys.
            GameObject key = Obj("tecla" + (i + 1), null, 190 + i * 220, 400);
            key.AddComponent<AudioSource>();
            key.AddComponent<BoxCollider2D>().size = new Vector2(200, 600);
            key.AddComponent<SpriteRenderer>();
            Game7_Script s = key.AddComponent<Game7_Script>();
            s.numTecla = i + 1;
            s.teclaSound = Clip("teclaSound" + (i + 1));
            // Colours step in sevenths, from (0, 1, 0.5) on key 1 to (1, 0, 0.5) on key 8.
            s.color = new Color(i / 7f, 1 - i / 7f, 0.5f);
            // Each key's note is 400 above it, at y 800.
            s.nota = Obj("nota" + (i + 1), null, 190 + i * 220, 800);
            s.nota.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "nota" + (i + 1) };
            s.pantalla = pantalla;
            // The particle systems are children of the key, 80 to either side of it and 300 up.
            s.partycleLeft = Add<ParticleSystem>("partycleLeft" + (i + 1), key, -80, 300);
            s.partycleRight = Add<ParticleSystem>("partycleRight" + (i + 1), key, 80, 300);
            return key;
        });
        // Every touch message goes to the scripts of all eight keys, not only the key that was
        // touched.
        Add<TouchDispatcher>("TouchDispatcher").receivers = keys;
        Back();
    }

    static void Game8()
    {
        GameObject game = Obj("Game8");
        game.AddComponent<AudioSource>();
        Game8_Script s = game.AddComponent<Game8_Script>();
        // There are two cards, at x 600 and 1320, each with a background Image and a RawImage in
        // the same place.
        s.array_fitxas_fondo = Many(2, i => Add<Image>("fondo" + i, null, 600 + i * 720, 500));
        s.array_fitxas = Many(2, i => Add<RawImage>("fitxa" + i, null, 600 + i * 720, 500));
        s.txt_emotion = Add<Text>("txt_emotion", null, 960, 950);
        s.soundAcierto = Clip("soundAcierto");
        s.soundFallo = Clip("soundFallo");
        s._winLayer = Obj("_winLayer", null, 960, 540, false);
        Back();
    }

    static void Game9()
    {
        // The puzzle panel is centred and sized to the whole screen.
        GameObject panel = Obj("Game9", null, 960, 540);
        ((RectTransform)panel.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        panel.AddComponent<AudioSource>();
        Game9_Puzzle s = panel.AddComponent<Game9_Puzzle>();
        s.baseImage = Add<RawImage>("baseImage", panel);
        s.baseBlack = Add<RawImage>("baseBlack", panel);
        s.piezas_fijas = Many(10, i => Add<RawImage>("fija" + i, panel));
        // Each movable piece carries a BoxCollider2D and a RawImage on one object, and the array
        // holds the RawImages.
        s.piezas_mov = Many(10, i => Add<BoxCollider2D>("pieza" + i, panel).gameObject.AddComponent<RawImage>());
        s.name_layer = Obj("name_layer", null, 960, 540, false);
        // The name text sits under name_layer, which starts inactive, so the text starts hidden
        // too.
        s.txt_puzzle_name = Add<TextFxUGUI>("txt_puzzle_name", s.name_layer);
        s._winLayer = Obj("_winLayer", null, 960, 540, false);
        s.soundIni = Clip("soundIni");
        s.soundOK = Clip("soundOK");
        s.soundAparecePieza = Clip("soundAparecePieza");
        Back();
    }

    static void Game10()
    {
        GameObject clock = Obj("Clock", null, 960, 600);
        clock.AddComponent<AudioSource>();
        Game10_Clock s = clock.AddComponent<Game10_Clock>();
        // The Animator shares the clock's object, and both hands are children at the clock's
        // centre.
        s.animator = clock.AddComponent<Animator>();
        s.littleHand = (RectTransform)Obj("littleHand", clock).transform;
        s.bigHand = (RectTransform)Obj("bigHand", clock).transform;
        // Three answer images sit at x 480, 960 and 1440, each with its text as a child.
        s.timeBckImage = Many(3, i => Add<RawImage>("option" + i, null, 480 + i * 480, 150));
        s.txtTimeOptions = Many(3, i => Add<Text>("txtOption" + i, s.timeBckImage[i].gameObject));
        s.txtWhatTime = Add<Text>("txtWhatTime", null, 960, 1000);
        // These are three placeholder strings, numbered 1 to 3, as are the two arrays below.
        s.txtWhatTimeIdioma = Many(3, i => "txtWhatTimeIdioma" + (i + 1));
        s.txtMinutes = Add<Text>("txtMinutes", null, 1500, 700);
        s.txtHours = Add<Text>("txtHours", null, 1500, 500);
        s.idiomaMinutes = Many(3, i => "idiomaMinutes" + (i + 1));
        s.idiomaHours = Many(3, i => "idiomaHours" + (i + 1));
        s.soundInit = Many(3, i => Clip("soundInit" + (i + 1)));
        s.soundOK = Clip("soundOK");
        s.soundError = Clip("soundError");
        s.colorOk = new Color(0, 1, 0);
        s.colorError = new Color(1, 0, 0);
        s.colorNormal = Color.white;
        // Five images run along the top, from x 100 to 500.
        s.arrayAciertos = Many(5, i => Add<RawImage>("acierto" + i, null, 100 + i * 100, 1000));
        s._winLayer = Obj("_winLayer", null, 960, 540, false);
        Back();
    }

    static void Game11()
    {
        GameObject game = Obj("MinijuegoFichas");
        MinijuegoFichas s = game.AddComponent<MinijuegoFichas>();
        // The four slots, SLOT1 to SLOT4, start inactive under the game object. Each has a
        // RawImage, a CanvasGroup, an Item and a colisionSlot.
        for (int i = 1; i <= 4; i++)
        {
            GameObject slot = Obj("SLOT" + i, game, 0, 0, false);
            slot.AddComponent<RawImage>();
            slot.AddComponent<CanvasGroup>();
            slot.AddComponent<Item>();
            slot.AddComponent<colisionSlot>();
        }
        s.lista_posiciones = Many(4, i => Obj("posicion" + i, null, 360 + i * 400, 200).transform).ToList();
        // These are 36 one-pixel textures named "0" to "35". The cast makes the list one of
        // Texture.
        s.lista_fichas = Many(36, i => (Texture)new Texture2D(1, 1) { name = i.ToString() }).ToList();
        s.textureVacio = new Texture2D(1, 1) { name = "textureVacio" };
        s.fichaIzquierda = Add<RawImage>("fichaIzquierda", null, 660, 650);
        s.fichaDerecha = Add<RawImage>("fichaDerecha", null, 1260, 650);
        // CORRECTO is both the middle piece's RawImage and the drop target, with SlotFichas and
        // its AudioSource on the same object.
        GameObject middle = Obj("CORRECTO", null, 960, 650);
        s.fichaMedio = middle.AddComponent<RawImage>();
        middle.AddComponent<AudioSource>();
        SlotFichas drop = middle.AddComponent<SlotFichas>();
        drop.sonido_correcto = Clip("sonido_correcto");
        drop.sonido_incorrecto = Clip("sonido_incorrecto");
        s.textureBarcos = Many(4, i => Add<RawImage>("textureBarco" + i, null, 100 + i * 150, 1000));
        // The boats start at 30% opacity.
        foreach (RawImage boat in s.textureBarcos) boat.color = new Color(1, 1, 1, 0.3f);
        s._winLayer = Obj("_winLayer", null, 960, 540, false);
        Add<pararTiempo>("pararTiempo");
        // The boat starts at (0, 900), and its wayPoint is across the screen at (1920, 900).
        moverBarco barco = Add<moverBarco>("barco", null, 0, 900);
        barco.wayPoint = Obj("wayPoint", null, 1920, 900).transform;
        barco.travelTime = 20;
        Back();
    }

    /// <summary>A pinball part at (x, 0, z) with its AudioSource, and its sound, audio source and points prefab where it has those fields.</summary>
    static T Part<T>(string name, float x, float z, GameObject prefab, GameObject parent = null) where T : Component, new()
    {
        // The part lies at height 0, with z as its place along the table.
        GameObject go = Obj(name, parent, x, 0, true, z);
        AudioSource source = go.AddComponent<AudioSource>();
        T part = go.AddComponent<T>();
        // GetField finds only public fields, and a type without the field gets null and is
        // skipped. So every part gets an AudioSource, but only parts with that field are given it.
        typeof(T).GetField("audioSource")?.SetValue(part, source);
        typeof(T).GetField("soundClip")?.SetValue(part, Clip(name + "Sound"));
        typeof(T).GetField("prefab")?.SetValue(part, prefab);
        return part;
    }

    static void Game12()
    {
        GameObject ball = Obj("Ball");
        // Host.Hit finds the ball by this tag.
        ball.tag = "Ball";
        Rigidbody body = ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();

        GameObject prefab = Obj("TxtPoints");
        prefab.AddComponent<TextMesh>();
        TxtPointsScript text = prefab.AddComponent<TxtPointsScript>();
        text.initColor1 = new Color32(255, 64, 64, 255);
        text.initColor2 = new Color32(255, 215, 0, 255);
        text.initColor3 = new Color32(64, 200, 255, 255);
        text.initColor4 = new Color32(120, 255, 120, 255);
        text.initColor5 = new Color32(255, 128, 255, 255);
        // Once taken out of Loop's object list, the prefab is never woken or updated. Instantiate
        // makes copies of it in the scene, and Clone wakes those copies.
        Loop.Prefab(prefab);

        // boundaryTapa starts inactive. It, initButton and newRecord are each shared by
        // OutOfBounds and DetectaSaque.
        GameObject boundaryTapa = Obj("boundaryTapa", null, 0, 0, false), initButton = Obj("initButton");
        GameObject newRecord = Obj("newRecord", null, 960, 700, false);
        OutOfBounds outOfBounds = Part<OutOfBounds>("OutOfBounds", 0, -20, null);
        outOfBounds.ball = ball.transform;
        outOfBounds.boundaryTapa = boundaryTapa;
        outOfBounds.initButton = initButton;
        outOfBounds.txtPoints = Add<Text>("txtPoints", null, 300, 1000);
        outOfBounds.txtBestPoints = Add<Text>("txtBestPoints", null, 1600, 1000);
        outOfBounds.soundClipNewRecord = Clip("soundClipNewRecord");
        outOfBounds.newRecord = newRecord;
        outOfBounds._winLayer = Obj("_winLayer", null, 960, 540, false);

        Part<PullSpring>("PullSpring", 0, -1, null).ball = ball;
        DetectaSaque saque = Part<DetectaSaque>("DetectaSaque", 0, 20, null);
        saque.boundaryTapa = boundaryTapa;
        saque.initButton = initButton;
        saque.newRecord = newRecord;
        // Each paddle gets a HingeJoint on its own object, and Show reports it as motor force.
        Part<PaddleLeft>("PaddleLeft", -5, -15, null).gameObject.AddComponent<HingeJoint>();
        Part<PaddleRightSmall>("PaddleRightSmall", 5, -15, null).gameObject.AddComponent<HingeJoint>();

        Bumper bumper = Part<Bumper>("Bumper", 0, 30, prefab);
        // The bumper's transform field points at its own transform.
        bumper.bumperTransform = bumper.transform;
        bumper.bumperRenderer = bumper.gameObject.AddComponent<MeshRenderer>();
        Bouncer bouncer = Part<Bouncer>("Bouncer", 4, 30, prefab);
        bouncer.gameObject.AddComponent<MeshRenderer>();
        // Bouncer is scaled by 3 on every axis.
        bouncer.transform.localScale = new Vector3(3, 3, 3);
        Part<BtnBouncer>("BtnBouncer", -4, 30, prefab);
        BlackHole hole = Part<BlackHole>("BlackHole", -8, 40, null);
        // The exit is at (8, 0, 10), on the other side from the hole at x −8.
        hole.exitHoleTransform = Obj("ExitHole", null, 8, 0, true, 10).transform;
        hole.ball = ball;

        // The row of stars hangs from this parent at z 50.
        GameObject stars = Obj("Stars", null, 0, 0, true, 50);
        ActiveStar active = Part<ActiveStar>("ActiveStar", 0, 45, prefab);
        active.starsObjects = stars;
        active.stars = Many(6, i =>
        {
            // Stars are children of Stars at x −5, −3, −1, 1, 3 and 5 (i × 2 − 5) and local z 0,
            // which puts them at world z 50.
            Star star = Part<Star>("Star" + (i + 1), i * 2 - 5, 0, prefab, stars);
            star.starsObjects = stars;
            // Each star's particle object starts inactive.
            star.particleObject = Add<ParticleSystem>("Particle" + (i + 1), star.gameObject).gameObject;
            star.particleObject.SetActive(false);
            return star.gameObject;
        });

        ZoneImpulse zone = Part<ZoneImpulse>("ZoneImpulse", 8, 40, prefab);
        zone.impulseZ = -20;
        Lanzadera lanzadera = Part<Lanzadera>("Lanzadera", -8, 20, prefab);
        lanzadera.ballRigidboy = body;
        lanzadera.rocketAnimator = Add<Animator>("Rocket", lanzadera.gameObject);
        // The rocket's Animator starts disabled, which Show lists as (off).
        lanzadera.rocketAnimator.enabled = false;
        Part<BounceObject>("BounceObject", 1, 2, null);
        Back();
    }
}
