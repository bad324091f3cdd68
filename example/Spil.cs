// Plays Unity's part: builds the Menu and Game scenes in code, as the scene files would, then runs frames on typed mouse commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Spil
{
    public const float frameLength = 0.05f;
    /// <summary>
    /// Maps each button's GameObject to its click action. Knap fills it while a scene is built, and
    /// the "button" command reads it. Entries from an earlier scene stay in the map, but
    /// GameObject.Find only searches the objects of the current scene, so they never match again.
    /// </summary>
    static Dictionary<GameObject, Action> knapper = new Dictionary<GameObject, Action>();
    /// <summary>
    /// Each row holds a food name, its degrees per second and three temperature limits. Menu and
    /// Game both read the rows in this order, so row i gives the i-th guide page and the i-th food
    /// source.
    /// </summary>
    static (string navn, float gradPerSekund, float rå, float perfekt, float brændt)[] madData =
    {
        ("flæskesteg", 10, 60, 70, 85),
        ("kylling", 10, 70, 75, 90),
        ("bøf", 12, 45, 55, 70),
        ("pølse", 15, 60, 75, 90),
        ("spareribs", 10, 65, 80, 95),
        ("hvidløgsflute", 20, 80, 100, 130),
    };

    public static void Main()
    {
        // String interpolation and the "0.##" format in Look follow the current culture, so this
        // keeps a '.' decimal point in the guide texts and printed positions on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Start registers both scene builders and runs one frame, so the menu exists before the
        // first command is read.
        Start();
        string linje;
        // Reading stops at end of input, or after a Quit call has set Application.hasQuit.
        while (!Application.hasQuit && (linje = Console.ReadLine()) != null)
        {
            Kør(linje);
        }
    }

    public static void Start()
    {
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["Game"] = Game;
        // LoadScene only records the name; the Menu builder runs at the start of the following
        // Engine.Frame.
        SceneManager.LoadScene("Menu");
        Engine.Frame(frameLength);
    }

    public static void Kør(string linje)
    {
        // RemoveEmptyEntries makes repeated spaces harmless. A blank line gives an empty array, so
        // FirstOrDefault yields null and the null case does nothing.
        string[] ord = linje.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing or non-numeric argument throws, either IndexOutOfRangeException or
        // FormatException, and nothing in Kör or Main catches it.
        float Tal(int i) => float.Parse(ord[i], CultureInfo.InvariantCulture);
        switch (ord.FirstOrDefault())
        {
            case "move":
            case "press":
            case "release":
                Input.mousePosition = new Vector3(Tal(1), Tal(2), 0);
                // "move" keeps the current button state, "press" sets it and "release" clears it.
                // Input.wasHeld is updated only at the end of each frame, so GetKeyDown or
                // GetKeyUp is true in exactly the one frame that follows the change.
                Input.mouseButtonHeld = ord[0] == "move" ? Input.mouseButtonHeld : ord[0] == "press";
                Engine.Frame(frameLength);
                break;
            case "wait":
                // The frame count is rounded to the nearest whole number: wait 0.12 gives 2.4, so
                // 2 frames, and wait 0.02 gives 0.4, so no frame runs at all.
                for (int i = Mathf.RoundToInt(Tal(1) / frameLength); i > 0; i--)
                {
                    Engine.Frame(frameLength);
                }
                break;
            case "button":
                // Find returns the first active object with that name in creation order. Buttons
                // under an inactive parent, such as those on the Tillykke screen before it is
                // shown, can't be found.
                GameObject knap = GameObject.Find(ord[1]);
                // The object must also be registered by Knap, so naming an object that isn't a
                // button, such as "button Haj", only prints the message.
                if (knap == null || !knapper.ContainsKey(knap))
                {
                    Console.WriteLine("Ingen knap " + ord[1]);
                    break;
                }
                // The click runs directly, without any mouse position or raycast. One frame
                // follows so its effects show up, for example a scene load requested by the click.
                knapper[knap]();
                Engine.Frame(frameLength);
                break;
            case "look":
                Look();
                break;
            case null:
                break;
            default:
                Console.WriteLine("Kommandoer: move X Y, press X Y, release X Y, wait S, button NAVN, look");
                break;
        }
    }

    static void Look()
    {
        // Components are visited in object creation order and then in the order they were added,
        // which sets the order of the printed lines.
        foreach (Behaviour b in Engine.All<Behaviour>())
        {
            Vector3 p = b.transform.position;
            // Text is shown only when non-empty, with newlines flattened so each object stays on
            // one line. An Image without a sprite gives null and is skipped. A SpriteRenderer
            // needs a sprite and a world position within ±10 in x and ±5 in y, so objects under
            // Disk at x 50 stay hidden unless moved. Colours print as 0–255, so white (1,1,1)
            // gives 255,255,255.
            string vist = b switch
            {
                Text t when Synlig(b) && t.text != "" => t.text.Replace("\n", " "),
                Image i when Synlig(b) => i.sprite?.name,
                SpriteRenderer s when Synlig(b) && s.sprite != null && Math.Abs(p.x) <= 10 && Math.Abs(p.y) <= 5 =>
                    $"{s.sprite.name} farve {Mathf.RoundToInt(s.color.r * 255)},{Mathf.RoundToInt(s.color.g * 255)},{Mathf.RoundToInt(s.color.b * 255)}",
                _ => null
            };
            if (vist != null)
            {
                Console.WriteLine($"{b.name} ({p.x:0.##}, {p.y:0.##}): {vist}");
            }
        }
    }

    /// <summary>
    /// Any disabled Canvas on the object or on one of its ancestors hides it. Otherwise the
    /// component itself must be enabled and its object active in the hierarchy.
    /// </summary>
    static bool Synlig(Behaviour b)
    {
        for (Transform t = b.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled)
            {
                return false;
            }
        }
        return b.enabled && b.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// x and y are local to the parent: TilGrillen at -9.5 under Disk at 50 ends up at world x
    /// 40.5. The scale doubles as the collider size in the raycast and passes down to children
    /// through lossyScale, so a 3×3 cell gives a 3×3 box.
    /// </summary>
    static GameObject Ny(string navn, float x, float y, GameObject forælder = null, float bredde = 1, float højde = 1)
    {
        GameObject g = new GameObject(navn);
        if (forælder != null)
        {
            g.transform.parent = forælder.transform;
        }
        g.transform.localPosition = new Vector3(x, y, 0);
        g.transform.localScale = new Vector3(bredde, højde, 1);
        return g;
    }

    static SpriteRenderer Billede(GameObject g, string sprite)
    {
        SpriteRenderer renderer = g.AddComponent<SpriteRenderer>();
        // A null name gives a renderer with no sprite. Look skips it until code elsewhere assigns
        // a sprite, which is how the MadPåCelle and MadPåTallerken placeholders start out.
        renderer.sprite = sprite == null ? null : new Sprite(sprite);
        return renderer;
    }

    static Text Tekst(string navn, float x, float y, GameObject forælder = null)
    {
        return Ny(navn, x, y, forælder).AddComponent<Text>();
    }

    /// <summary>
    /// A button is a Text labelled with its own name, plus a script of type T on the same object.
    /// The click closure captures that script instance, so the "button NAVN" command acts on this
    /// exact script.
    /// </summary>
    static T Knap<T>(string navn, float x, float y, GameObject forælder, Action<T> klik) where T : Component, new()
    {
        Text tekst = Tekst(navn, x, y, forælder);
        tekst.text = navn;
        T script = tekst.gameObject.AddComponent<T>();
        knapper[tekst.gameObject] = () => klik(script);
        return script;
    }

    static void Menu()
    {
        Knap<ChangeSceneButton>("Spil", 0, 4, null, b => b.ChangeScene("Game"));
        NextButton guide = Knap<NextButton>("Næste", 0, -2, null, b => b.NextItem());
        // The three guide lists are built from madData in the same order, so index i in each
        // refers to the same food. Flæskesteg, for example, gets "Rå under 60C°, perfekt 70C°,
        // brændt over 85C°".
        guide.name = madData.Select(m => m.navn).ToList();
        guide.temps = madData.Select(m => $"Rå under {m.rå}C°, perfekt {m.perfekt}C°, brændt over {m.brændt}C°").ToList();
        guide.image = madData.Select(m => new Sprite(m.navn)).ToList();
        guide.nameUI = Tekst("GuideNavn", 0, 2);
        guide.tempUI = Tekst("GuideTemp", 0, 1);
        guide.imageUI = Ny("GuideBillede", 0, 0).AddComponent<Image>();
        Knap<QuitButton>("Afslut", 0, -4, null, b => b.Quit());
        // The 3×2 box at x 7 lets a mouse command over it hit the collider, and the frame loop
        // then sends OnMouseOver to the ClickObject.
        GameObject haj = Ny("Haj", 7, 0, null, 3, 2);
        Billede(haj, "haj");
        haj.AddComponent<ClickObject>();
        haj.AddComponent<BoxCollider>();
    }

    static void Game()
    {
        GameObject manager = Ny("Manager", 0, 0);
        manager.AddComponent<Manager>();
        manager.AddComponent<Mad>();

        GameObject mus = Ny("Mus", 0, 0);
        mus.AddComponent<SpriteRenderer>();
        mus.AddComponent<Mad>();
        MouseObject mouseObject = mus.AddComponent<MouseObject>();
        // Each mask is a single bit matching the layers set below: food sources 8, cells 9,
        // customers 10 and plate 11. For example, 1 << 9 = 512 selects only the cells.
        mouseObject.foodLayerMask = 1 << 8;
        mouseObject.celleLayerMask = 1 << 9;
        mouseObject.characterLayerMask = 1 << 10;
        mouseObject.tallerkenLayerMask = 1 << 11;

        GameObject grill = Ny("Grill", 0, 0);
        GameObject disk = Ny("Disk", 50, 0);
        // Each arrow is a 1×10 box at an edge of its place. The loop then links each arrow to the
        // other place and to the opposite arrow.
        opned tilDisken = Ny("TilDisken", 9.5f, 0, grill, 1, 10).AddComponent<opned>();
        opned tilGrillen = Ny("TilGrillen", -9.5f, 0, disk, 1, 10).AddComponent<opned>();
        foreach ((opned skift, GameObject næste, opned andet) in new[] { (tilDisken, disk, tilGrillen), (tilGrillen, grill, tilDisken) })
        {
            skift.gameObject.AddComponent<BoxCollider>();
            Billede(skift.gameObject, "pil");
            skift.nextPlace = næste;
            skift.mouseObject = mouseObject;
            skift.otherOpned = andet;
        }
        tilGrillen.isAtNextPlace = true;
        mouseObject.opNed = tilDisken;

        List<Mad> kilder = new List<Mad>();
        for (int i = 0; i < madData.Length; i++)
        {
            // Six sources at y 3.5 with x = -7.5 + 3i, which gives -7.5, -4.5, -1.5, 1.5, 4.5 and
            // 7.5.
            GameObject kilde = Ny(madData[i].navn, -7.5f + 3 * i, 3.5f, grill);
            kilde.layer = 8;
            Billede(kilde, madData[i].navn);
            kilde.AddComponent<BoxCollider>();
            Mad mad = kilde.AddComponent<Mad>();
            mad.Name = madData[i].navn;
            mad.degreesPerSecond = madData[i].gradPerSekund;
            mad.rawMaxTemp = madData[i].rå;
            mad.perfectTemp = madData[i].perfekt;
            mad.maxTemp = madData[i].brændt;
            kilder.Add(mad);
        }
        for (int i = 1; i <= 3; i++)
        {
            // Three 3×3 cells at x -6, -2 and 2. The Canvas on each degree text lets Synlig hide
            // that text when the Canvas is disabled.
            GameObject celle = Ny("Celle" + i, -10 + 4 * i, 0, grill, 3, 3);
            celle.layer = 9;
            Billede(celle, "rist");
            celle.AddComponent<BoxCollider>();
            Billede(Ny("MadPåCelle" + i, 0, 0, celle), null);
            GrillCelle grillCelle = celle.AddComponent<GrillCelle>();
            Text grader = Tekst("Grader" + i, 0, -2, celle);
            grader.gameObject.AddComponent<DegreesText>().grillCelle = grillCelle;
            grader.gameObject.AddComponent<Canvas>();
            grader.gameObject.AddComponent<disableText>().theOpned = tilDisken;
        }
        GameObject plade = Ny("Tallerken", 6, -3.5f, grill, 3, 1.5f);
        plade.layer = 11;
        Billede(plade, "tallerken");
        plade.AddComponent<BoxCollider>();

        GameObject tale = Ny("Tale", 0, -4);
        Speech speech = tale.AddComponent<Speech>();
        speech.speechDelay = 0.05f;
        GameObject boble = Ny("Boble", 0, 0, tale);
        Tekst("Linje", 0, 0, boble);
        Tekst("Navn", 0, 0.5f, boble);
        // Deactivating the bubble while the scene is built doesn't start Awake or OnEnable right
        // away, because Sync skips its work while loading; those calls wait for the first frame
        // after loading.
        tale.SetActive(false);
        mouseObject.speech = speech;

        string[] navne = { "Anders", "Bente", "Carl", "Dorte", "Erik", "Freja", "Gunnar" };
        for (int i = 0; i < navne.Length; i++)
        {
            // Seven customers at local x -7.5 to 7.5 in steps of 2.5 and y 1 under Disk, each with
            // a patience dot 2 units above.
            GameObject kunde = Ny(navne[i], -7.5f + 2.5f * i, 1, disk, 1.5f, 3);
            kunde.layer = 10;
            Billede(kunde, "kunde");
            kunde.AddComponent<BoxCollider>();
            Billede(Ny("Tålmodighed", 0, 2, kunde), "prik");
            CharacterScript c = kunde.AddComponent<CharacterScript>();
            c.navn = navne[i];
            // Every customer shares the same list of sources. The six weights of 1 line up by
            // index with that list and with madData.
            c.madListe = kilder;
            c.vægte = new List<int> { 1, 1, 1, 1, 1, 1 };
            c.madVægte = new List<Mad>();
            c.orderTime = 5;
            c.patienceMarginInSec = 20;
            c.flæsketegLines = Bestilling("flæskesteg");
            c.kyllingLines = Bestilling("kylling");
            c.bøfLines = Bestilling("bøf");
            c.pølseLines = Bestilling("pølse");
            c.spareribsLines = Bestilling("spareribs");
            c.hvidløgsfluteLines = Bestilling("hvidløgsflute");
            c.currentLines = new List<string>();
            c.thankingLines = new List<string> { "Tak, det smager godt!" };
            c.rawLines = new List<string> { "Den er rå!", "Av, min mave..." };
            c.burntLines = new List<string> { "Den er brændt!", "Jeg kan ikke få vejret..." };
            c.wrongLines = new List<string> { "Det har jeg ikke bestilt!" };
            c.speechObject = tale;
            c.gravestone = new Sprite("gravsten");
        }
        GameObject visning = Ny("Tallerkenvisning", 0, -3, disk);
        tallerken tallerken = visning.AddComponent<tallerken>();
        tallerken.tallerkenSprite = Billede(visning, "tallerken");
        tallerken.foodSprite = Billede(Ny("MadPåTallerken", 0, 0, visning), null);

        Tekst("Tid", -8, 4.5f).gameObject.AddComponent<Timer>();
        Tekst("Dag", -5, 4.5f).gameObject.AddComponent<DayCounter>();
        Tekst("Score", 8, 4.5f).gameObject.AddComponent<ScoreCounter>();

        // Tillykke and SlutSkærm are built inactive, so their texts and buttons can't be seen or
        // pressed until an Animator trigger activates them.
        GameObject tillykke = Ny("Tillykke", 0, 0);
        Tekst("TillykkeTekst", 0, 1, tillykke);
        Knap<NextDayButton>("NæsteDag", 0, -1, tillykke, b => b.NextDay());
        tillykke.SetActive(false);
        GameObject slut = Ny("SlutSkærm", 0, 0);
        Tekst("SlutScore", 0, 2, slut).gameObject.AddComponent<ScoreCounter>();
        Tekst("TidBrugt", 0, 1, slut).gameObject.AddComponent<TotalTimeCounter>();
        Knap<ReturnToMenuButton>("Menu", 0, -1, slut, b => b.ReturnToMenu());
        Knap<QuitButton>("Afslut", 0, -2, slut, b => b.Quit());
        slut.SetActive(false);
        Animator animator = Ny("Animator", 0, 0).AddComponent<Animator>();
        animator.behaviours = new List<StateMachineBehaviour> { new CongratsTrigger(), new GameOverTrigger() };
        // The trigger names map to the screens that SetTrigger activates. Both behaviours get
        // OnStateUpdate on every Update of this Animator.
        animator.triggers["DayEnded"] = tillykke;
        animator.triggers["GameEnded"] = slut;
    }

    static List<string> Bestilling(string mad)
    {
        // Gives a two-line order such as "Hej!" followed by "Jeg vil gerne have bøf.".
        return new List<string> { "Hej!", $"Jeg vil gerne have {mad}." };
    }
}
