/*
 * xUnit tests that drive a Unity game through text commands passed to Spil.Kør ("button", "press",
 * "release", "move", "wait") and then check scene objects and the static fields on Manager and
 * Speech. Each test starts from the menu, because the constructor returns to it, clears
 * Speech.isSpeaking and calls Spil.Start. The helpers build on one another: Træk presses and
 * releases at two objects' positions, Klik drags an object onto itself, and ServérRåt combines
 * Bestiller, Træk, Klik and TalFærdig to serve a customer. The tests share static state, so
 * parallel runs are turned off for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SpilTests
{
    public SpilTests()
    {
        // Runs before Spil.Start so that state left by the previous test, such as score, dead
        // customers and day count, is reset before the scene is set up again.
        new ReturnToMenuButton().ReturnToMenu();
        Speech.isSpeaking = false;
        Spil.Start();
    }

    static T Find<T>(string navn) => GameObject.Find(navn).GetComponent<T>();

    static string Tekst(string navn) => Find<Text>(navn).text;

    /// <summary>
    /// Gives an object's world x and y as "x y", ready to follow a press or release command.
    /// </summary>
    static string Ved(string navn)
    {
        Vector3 p = GameObject.Find(navn).transform.position;
        // Invariant formatting keeps a dot as the decimal separator. Under a comma-decimal
        // culture, 9.5 would otherwise be printed as "9,5".
        return FormattableString.Invariant($"{p.x} {p.y}");
    }

    static void Træk(string fra, string til)
    {
        Spil.Kør("press " + Ved(fra));
        Spil.Kør("release " + Ved(til));
    }

    static void Klik(string navn) => Træk(navn, navn);

    /// <summary>
    /// Waits up to 40 steps of 0.5 s (20 s of game time) until an order exists. Of the customers
    /// holding an order it returns the one with the largest patienceTimer, because OrderBy sorts
    /// ascending and Last takes the end. If no one has ordered, Last throws.
    /// </summary>
    static CharacterScript Bestiller()
    {
        for (int i = 0; i < 40 && Manager.orderNumber == 0; i++)
        {
            Spil.Kør("wait 0.5");
        }
        return Engine.All<CharacterScript>().Where(k => k.madValg != null).OrderBy(k => k.patienceTimer).Last();
    }

    /// <summary>
    /// Puts the food on Celle1 and waits in 0.05 s steps, up to 1000 of them, until the cell's
    /// degrees rise above grader. It then moves the food to the plate, so the served temperature
    /// can exceed grader by up to one step's heating.
    /// </summary>
    static void Anret(string mad, float grader)
    {
        Træk(mad, "Celle1");
        for (int i = 0; i < 1000 && Find<GrillCelle>("Celle1").degrees <= grader; i++)
        {
            Spil.Kør("wait 0.05");
        }
        Træk("Celle1", "Tallerken");
    }

    /// <summary>
    /// Each round waits 2 s for the line to finish appearing and then clicks at (0, -4), the spot
    /// the tests use to move past a line. It stops once Speech.isSpeaking is false or after 10
    /// rounds.
    /// </summary>
    static void TalFærdig()
    {
        for (int i = 0; i < 10 && Speech.isSpeaking; i++)
        {
            Spil.Kør("wait 2");
            Spil.Kør("press 0 -4");
            Spil.Kør("release 0 -4");
        }
    }

    /// <summary>
    /// Drags the ordered food from its source object straight to the plate without grilling it.
    /// </summary>
    static CharacterScript ServérRåt()
    {
        CharacterScript c = Bestiller();
        Træk(c.madValg.Name, "Tallerken");
        Klik(c.navn);
        TalFærdig();
        return c;
    }

    [Fact]
    public void SpilStarterSpillet()
    {
        Spil.Kør("button Spil");
        Assert.NotNull(GameObject.Find("Manager"));
        Assert.Null(GameObject.Find("GuideNavn"));
    }

    [Fact]
    public void GuidenViserMadenOgStarterForfraEfterDenSidste()
    {
        Spil.Kør("button Næste");
        Assert.Equal("kylling Guide", Tekst("GuideNavn"));
        Assert.Equal("Rå under 70C°, perfekt 75C°, brændt over 90C°", Tekst("GuideTemp"));
        Assert.Equal("kylling", Find<Image>("GuideBillede").sprite.name);
        for (int i = 0; i < 5; i++)
        {
            Spil.Kør("button Næste");
        }
        Assert.Equal("flæskesteg Guide", Tekst("GuideNavn"));
    }

    [Fact]
    public void AfslutLukkerProgrammet()
    {
        Spil.Kør("button Afslut");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void KunderBestillerEfterVægteneOgMisterTålmodigheden()
    {
        Spil.Kør("button Spil");
        List<CharacterScript> kunder = Engine.All<CharacterScript>();
        // Only index 3 has weight, so every customer orders the same item, and the test expects
        // that item to be pølse.
        kunder.ForEach(k => k.vægte = new List<int> { 0, 0, 0, 1, 0, 0 });
        Spil.Kør("wait 6");
        List<CharacterScript> bestilte = kunder.Where(k => k.madValg != null).ToList();
        Assert.Equal(4, Manager.orderNumber);
        Assert.Equal(4, bestilte.Count);
        Assert.All(bestilte, k => Assert.Equal("pølse", k.madValg.Name));
        CharacterScript c = bestilte[0];
        Assert.True(c.patienceInd.gameObject.activeSelf);
        Assert.Equal(1, c.patienceInd.color.g);
        Color farve = c.patienceInd.color;
        int tabt = 0;
        // The colour is read before each wait, so farve keeps the last colour shown while c still
        // had an order. Customers who had an order before a wait and none after it are counted in
        // tabt.
        for (int i = 0; i < 1000 && c.madValg != null; i++)
        {
            farve = c.patienceInd.color;
            bestilte = kunder.Where(k => k.madValg != null).ToList();
            Spil.Kør("wait 0.05");
            tabt += bestilte.Count(k => k.madValg == null);
        }
        Assert.Equal(1, farve.r);
        Assert.True(farve.g < 0.1f);
        Assert.False(c.patienceInd.gameObject.activeSelf);
        // Each order lost to impatience costs 10 points.
        Assert.Equal(-10 * tabt, Manager.score);
        Assert.Equal(kunder.Count(k => k.madValg != null), Manager.orderNumber);
    }

    [Fact]
    public void KundenSigerSinBestillingMensUreneStårStille()
    {
        Spil.Kør("button Spil");
        CharacterScript c = Bestiller();
        // Moving by 9.5 brings the counter ("Disk") into view, as the view test further down
        // shows.
        Spil.Kør("move 9.5 0");
        Klik(c.navn);
        int tid = Manager.secondsLeft;
        float tålmodighed = c.patienceTimer;
        Assert.Equal(c.navn, Tekst("Navn"));
        // The line appears one letter at a time and is complete after 2 s.
        Assert.Equal("H", Tekst("Linje"));
        Spil.Kør("wait 2");
        Assert.Equal("Hej!", Tekst("Linje"));
        // While the customer is speaking, neither the game clock nor the patience timer moves.
        Assert.Equal(tid, Manager.secondsLeft);
        Assert.Equal(tålmodighed, c.patienceTimer);
        Spil.Kør("press 0 -4");
        Spil.Kør("release 0 -4");
        Spil.Kør("wait 2");
        Assert.Equal($"Jeg vil gerne have {c.madValg.Name}.", Tekst("Linje"));
        Spil.Kør("press 0 -4");
        Spil.Kør("release 0 -4");
        Assert.Null(GameObject.Find("Tale"));
        Assert.False(Speech.isSpeaking);
    }

    [Fact]
    public void MadGrillesFlyttesOgTabes()
    {
        Spil.Kør("button Spil");
        Træk("pølse", "Celle1");
        GrillCelle celle1 = Find<GrillCelle>("Celle1");
        Assert.Equal("pølse", celle1.sprite.sprite.name);
        Spil.Kør("wait 2");
        // After 2 s on the grill the temperature is between 30.5 and 31.
        Assert.InRange(celle1.degrees, 30.5f, 31);
        Assert.StartsWith("30", Tekst("Grader1"));
        Assert.True(celle1.sprite.color.b < 0.7f);
        Træk("Celle1", "Celle2");
        GrillCelle celle2 = Find<GrillCelle>("Celle2");
        Assert.False(celle1.hasItem);
        Assert.True(celle2.hasItem);
        // The temperature moves with the food to Celle2 and keeps rising from its earlier value.
        Assert.InRange(celle2.degrees, 31, 32);
        Spil.Kør("press " + Ved("Celle2"));
        // Releasing at (0, -3), away from any cell, drops the food, so neither the cell nor the
        // mouse holds it any more.
        Spil.Kør("release 0 -3");
        Assert.False(celle2.hasItem);
        Assert.False(Find<MouseObject>("Mus").holdingFood);
    }

    [Theory]
    [InlineData(-0.5f)]
    [InlineData(0.5f)]
    public void TilberedtMadAnrettesOgServeres(float fraPerfekt)
    {
        Spil.Kør("button Spil");
        CharacterScript c = Bestiller();
        Mad mad = c.madValg;
        // The target lies the given fraction of the way toward the raw or burnt limit. With
        // perfectTemp 75, rawMaxTemp 70 and maxTemp 90, -0.5 gives 75 - 0.5·5 = 72.5 and 0.5 gives
        // 75 + 0.5·15 = 82.5.
        Anret(mad.Name, mad.perfectTemp + fraPerfekt * (fraPerfekt < 0 ? mad.perfectTemp - mad.rawMaxTemp : mad.maxTemp - mad.perfectTemp));
        Assert.Equal(0, GameObject.Find("Disk").transform.position.x);
        Assert.Equal(mad.Name, Find<SpriteRenderer>("MadPåTallerken").sprite.name);
        int tid = Manager.secondsLeft;
        Spil.Kør("wait 2");
        Assert.Equal(tid, Manager.secondsLeft);
        Klik(c.navn);
        Assert.Equal(c.thankingLines, Find<Speech>("Tale").lines);
        Assert.Null(c.madValg);
        // Points fall linearly with the distance from perfect: 20·(1 - 0.5) = 10. The ±2 range
        // allows for Anret overshooting its target.
        int point = Mathf.RoundToInt(20 * (1 - Math.Abs(fraPerfekt)));
        Assert.InRange(Manager.score, point - 2, point + 2);
        TalFærdig();
        Assert.Equal("kunde", c.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Theory]
    [InlineData("forkert", -5)]
    [InlineData("rå", -40)]
    [InlineData("brændt", -40)]
    public void ForkertMadKosterOgRåEllerBrændtMadDræber(string hvordan, int score)
    {
        Spil.Kør("button Spil");
        CharacterScript c = Bestiller();
        Mad mad = c.madValg;
        if (hvordan == "brændt")
        {
            Anret(mad.Name, mad.maxTemp);
        }
        else
        {
            // "forkert" serves the first item in the menu that differs from the order, without
            // grilling it; "rå" serves the ordered food raw.
            Træk(hvordan == "rå" ? mad.Name : c.madListe.First(m => m != mad).Name, "Tallerken");
        }
        Klik(c.navn);
        List<string> linjer = hvordan == "forkert" ? c.wrongLines : hvordan == "rå" ? c.rawLines : c.burntLines;
        Assert.Equal(linjer, Find<Speech>("Tale").lines);
        Assert.Equal(score, Manager.score);
        Assert.Equal(hvordan == "forkert", c.madValg == mad);
        // The sprite stays unchanged until the speech is over; the gravestone appears only after
        // TalFærdig.
        Assert.Equal("kunde", c.GetComponent<SpriteRenderer>().sprite.name);
        TalFærdig();
        bool død = hvordan != "forkert";
        Assert.Equal(død ? "gravsten" : "kunde", c.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(død, Manager.manager.deadPeople.Contains(c.navn));
        // A dead customer's collider is turned off, so the customer can no longer be clicked.
        Assert.Equal(!død, c.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void SkiftetViserDiskenOgSkjulerGrillensTekster()
    {
        Spil.Kør("button Spil");
        Spil.Kør("move 9.5 0");
        Assert.Equal(0, GameObject.Find("Disk").transform.position.x);
        Assert.Equal(50, GameObject.Find("Grill").transform.position.x);
        Assert.False(Find<Canvas>("Grader1").enabled);
        Spil.Kør("move -9.5 0");
        Assert.Equal(0, GameObject.Find("Grill").transform.position.x);
        Assert.True(Find<Canvas>("Grader1").enabled);
    }

    [Fact]
    public void UreneOgScorenVisesUnderOgOverEtMinut()
    {
        Spil.Kør("button Spil");
        Assert.Equal("Tid\n1:00", Tekst("Tid"));
        Assert.Equal("Dag\n1", Tekst("Dag"));
        Assert.Equal("Score\n0", Tekst("Score"));
        Spil.Kør("wait 1.5");
        Assert.Equal("Tid\n59", Tekst("Tid"));
        // The values are set directly to check the display: 65 s is shown as 1:05, while 9 s,
        // under a minute, is shown as plain seconds.
        Manager.gameEnded = true;
        Manager.secondsLeft = 65;
        Manager.totalTime = 65;
        Spil.Kør("wait 0.1");
        Assert.Equal("Tid\n1:05", Tekst("Tid"));
        Assert.Equal("Tid Brugt\n1:05", Tekst("TidBrugt"));
        Manager.secondsLeft = 9;
        Manager.totalTime = 9;
        Spil.Kør("wait 0.05");
        Assert.Equal("Tid\n9", Tekst("Tid"));
        Assert.Equal("Tid Brugt\n9", Tekst("TidBrugt"));
    }

    [Fact]
    public void DagenSlutterOgNæsteDagErSværereMedDeDødeSomGravsten()
    {
        Spil.Kør("button Spil");
        CharacterScript c = ServérRåt();
        // Waiting 60 s runs out day 1.
        Spil.Kør("wait 60");
        Assert.Equal("Tillykke du klarede\nDag 1", Tekst("TillykkeTekst"));
        Spil.Kør("button NæsteDag");
        // Day 2 raises speedup to 1.5 and patienceDecrease to 2, and the clock starts at 1:30.
        Assert.Equal(1.5f, Manager.speedup);
        Assert.Equal(2, Manager.patienceDecrease);
        Assert.Equal("Dag\n2", Tekst("Dag"));
        Assert.Equal("Tid\n1:30", Tekst("Tid"));
        CharacterScript død = Find<CharacterScript>(c.navn);
        Assert.Equal("gravsten", død.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(død.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void SyvDødeSlutterSpilletOgMenuenStarterForfra()
    {
        Spil.Kør("button Spil");
        // Each round moves back to the grill and serves one raw dish, which kills that customer.
        // Seven deaths at -40 each give the score of -280 checked below.
        for (int i = 0; i < 7; i++)
        {
            Spil.Kør("move -9.5 0");
            ServérRåt();
        }
        Spil.Kør("wait 0.1");
        Assert.Equal("Score\n-280", Tekst("SlutScore"));
        Assert.Matches(@"^Tid Brugt\n\d+$", Tekst("TidBrugt"));
        // Going back to the menu resets score, deaths, day and total time, and the guide is shown
        // again.
        Spil.Kør("button Menu");
        Assert.Equal(0, Manager.score);
        Assert.Empty(Manager.DeadPeople);
        Assert.Equal(1, Manager.dayCount);
        Assert.Equal(0, Manager.totalTime);
        Assert.NotNull(GameObject.Find("GuideNavn"));
    }

    [Fact]
    public void HajenSigerHaj()
    {
        // Console output is sent to a StringWriter so that what clicking "Haj" prints can be
        // captured. Trim removes the trailing newline.
        TextWriter før = Console.Out;
        StringWriter ud = new StringWriter();
        Console.SetOut(ud);
        Klik("Haj");
        Console.SetOut(før);
        Assert.Equal("HAJ", ud.ToString().Trim());
    }
}
