/*
 * Runs one customer. While it has no order and fewer than 4 orders are open, it rolls once a
 * second to order, picks a food by weight, and starts a patience timer sized to that food's
 * cooking time. A child indicator shifts from green through yellow to red as patience runs out,
 * and expiry costs 10 points and frees the order slot in Manager's shared counters. Clicking the
 * customer opens the speech box with lines for its food. If isDead is set, Speech calls Die at the
 * end of the dialogue, which turns the customer into a gravestone that lasts across days. All
 * timers pause while speech runs or the day or game has ended.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterScript : MonoBehaviour
{
    public string navn;
    public List<Mad> madListe;
    public List<int> vægte;
    /// <summary>
    /// Starts true so the patience-expiry branch in Update stays idle until VælgMad sets it false.
    /// </summary>
    public bool lostPatience = true;
    public List<Mad> madVægte;
    public Mad madValg;
    public SpriteRenderer patienceInd;
    public float patienceMarginInSec;
    public float patienceTimer;
    public float orderTime;
    public float orderTimer;
    public float timerSec;
    public float redColor;
    public float greenColor;
    public List<string> flæsketegLines;
    public List<string> kyllingLines;
    public List<string> pølseLines;
    public List<string> spareribsLines;
    public List<string> hvidløgsfluteLines;
    public List<string> bøfLines;
    public List<string> currentLines;
    public List<string> burntLines;
    public List<string> thankingLines;
    public List<string> rawLines;
    public List<string> wrongLines;
    public GameObject speechObject;
    public Sprite gravestone;
    public bool isDead;
    void Start()
    {
        patienceTimer = 0;
        orderTimer = orderTime;
        timerSec = 0;
        patienceInd = transform.GetChild(0).GetComponent<SpriteRenderer>();
        patienceInd.gameObject.SetActive(false);
        // Relies on Manager.Awake having set Manager.manager; a name already in the dead list
        // shows a gravestone and disables this script for the whole day.
        if (Manager.manager.deadPeople != null)
        {
            foreach (string doneCharacter in Manager.manager.deadPeople)
            {
                if (doneCharacter == navn)
                {
                    gameObject.GetComponent<BoxCollider>().enabled = false;
                    Vector3 newScale = new Vector3(1, 1, 1);
                    transform.localScale = newScale;
                    gameObject.GetComponent<SpriteRenderer>().sprite = gravestone;
                    enabled = false;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The order countdown runs only while this customer holds no order, fewer than 4 orders
        // are open in total, and nothing is paused.
        if (madValg == null && Manager.orderNumber < 4 && !Speech.isSpeaking && !Manager.gameEnded && !Manager.dayEnded)
        {
            orderTimer -= Time.deltaTime;
            timerSec += Time.deltaTime;
        }
        int order = -1;
        if (timerSec >= 1 && Manager.orderNumber < 4 && !Speech.isSpeaking && !Manager.gameEnded && !Manager.dayEnded)
        {
            // Drawn once per second, the chance of ordering is 1 in RoundToInt(orderTimer), e.g. 1
            // in 5 at orderTimer 5, and it becomes certain once the timer rounds to 1.
            order = Random.Range(0, Mathf.RoundToInt(orderTimer));
            timerSec = 0;
        }
        if (order == 0)
        {
            VælgMad();
            orderTimer = orderTime;
            // Replaces the value VælgMad set: patience is the time to cook to perfectTemp at the
            // current speed plus a margin, minus the day's decrease, e.g. 60 / (5 × 1.5) + 10 − 2
            // = 16 seconds.
            patienceTimer = madValg.perfectTemp / (madValg.degreesPerSecond * Manager.speedup) + patienceMarginInSec - Manager.patienceDecrease;
        }
        if (patienceTimer > 0 && !Speech.isSpeaking && !Manager.gameEnded && !Manager.dayEnded)
        {
            patienceTimer -= Time.deltaTime;
        }
        // Expiry drops the order, frees a slot in Manager.orderNumber and costs 10 points; setting
        // lostPatience keeps this from repeating.
        if (patienceTimer <= 0 && lostPatience == false)
        {
            madValg = null;
            patienceTimer = 0;
            Manager.orderNumber -= 1;
            Manager.score -= 10;
            patienceInd.gameObject.SetActive(false);
            lostPatience = true;
        }
        if (madValg != null)
        {
            // With r as patienceTimer over the full patience time, red rises while green stays
            // full from r = 1 down to 0.5 (r = 0.8 gives red 102), and below 0.5 green falls (r =
            // 0.2 gives green 102).
            if (patienceTimer >= (madValg.perfectTemp / (madValg.degreesPerSecond * Manager.speedup) + patienceMarginInSec - Manager.patienceDecrease) * 0.5)
            {
                redColor = Mathf.RoundToInt((1-(patienceTimer / (madValg.perfectTemp / (madValg.degreesPerSecond * Manager.speedup) + patienceMarginInSec - Manager.patienceDecrease))) * 255 * 2);
                greenColor = 255;
            }
            if (patienceTimer <= (madValg.perfectTemp / (madValg.degreesPerSecond * Manager.speedup) + patienceMarginInSec - Manager.patienceDecrease) * 0.5)
            {
                greenColor = Mathf.Round((patienceTimer / (madValg.perfectTemp / (madValg.degreesPerSecond * Manager.speedup) + patienceMarginInSec - Manager.patienceDecrease)) * 255 * 2) ;
                redColor = 255;
            }
        }
        // Caps red at 255 and floors green at 0 so the byte casts stay in range, e.g. once
        // patienceTimer dips below zero.
        if (redColor >= 255)
        {
            redColor = 255;
        }
        if (greenColor <= 0)
        {
            greenColor = 0;
        }
        Color col = new Color32((byte)redColor, (byte)greenColor, 0, 255);
        patienceInd.color = col;
    }
    public void VælgMad() 
    { 
        lostPatience = false;
        // Weighted pick: each food is added vægte[i] times, so weights 3 and 1 give [A, A, A, B]
        // and A wins 3 times in 4; vægte needs one entry per madListe item.
        madVægte.Clear();
        for (int i = 0; i < madListe.Count; i++)
        {
            for (int j = 0; j < vægte[i]; j++)
            {
                madVægte.Add(madListe[i]);
            }
        }
        madValg = madVægte[Random.Range(0, madVægte.Count)];
        patienceTimer = madValg.perfectTemp + patienceMarginInSec;
        patienceInd.gameObject.SetActive(true);
        Manager.orderNumber += 1;
        // Name selects the dialogue, and a name not listed here leaves currentLines from the
        // previous order.
        if (madValg.Name == "flæskesteg")
        {
            currentLines = flæsketegLines;
        }
        if (madValg.Name == "kylling")
        {
            currentLines = kyllingLines;
        }
        if (madValg.Name == "bøf")
        {
            currentLines = bøfLines;
        }
        if (madValg.Name == "pølse")
        {
            currentLines = pølseLines;
        }
        if (madValg.Name == "spareribs")
        {
            currentLines = spareribsLines;
        }
        if (madValg.Name == "hvidløgsflute")
        {
            currentLines = hvidløgsfluteLines;
        }
    }
    public void ClickedOn()
    {
        if (madValg != null)
        {
            // Sets the speaker label, then enabling the speech object runs Speech.OnEnable, which
            // pauses the timers and starts typing currentLines.
            speechObject.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = navn;
            speechObject.GetComponent<Speech>().lines = currentLines;
            speechObject.SetActive(true);
        }
    }
    //dead lads
    public void Die()
    {
        // Repeats the gravestone setup from Start and records the name, so later days and
        // Manager's seven-death check see it.
        gameObject.GetComponent<BoxCollider>().enabled = false;
        Vector3 newScale = new Vector3(1, 1, 1);
        transform.localScale = newScale;
        gameObject.GetComponent<SpriteRenderer>().sprite = gravestone;
        Manager.manager.deadPeople.Add(navn);
        enabled = false;
        Manager.numberOfDead += 1;
    }
}
