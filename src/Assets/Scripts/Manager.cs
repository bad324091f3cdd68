/*
 * Holds shared game state in static fields used by customers, grills, speech and the buttons, and
 * it runs the day clock. Awake resets per-day values on each scene load and publishes itself as
 * Manager.manager. Each frame it counts whole seconds of unpaused play down from secondsLeft,
 * ending the day at zero, and it ends the game at seven dead characters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{
    public List<string> deadPeople = new List<string>();
    public static Mad mad;
    public static int orderNumber = 0;
    public static int score = 0;
    public static bool foodOnPlate = false;
    public static Sprite foodGraphic;
    public static Vector3 scale;
    public static  Color farve;
    public static int numberOfDead = 0;
    public static List<string> DeadPeople = new List<string>();
    public static int timeOfDaySeconds = 60;
    public static int secondsLeft;
    public static int dayCount = 1;
    public static bool dayEnded = false;
    public static bool gameEnded = false;
    public static float speedup = 1;
    public static float patienceDecrease = 0;
    private float secondTimer;
    public static float totalTime;
    public static Manager manager;

    private void Awake()
    {
        //ny dag:
        orderNumber = 0;
        // Refers to the same list as the static DeadPeople, so names added by Die survive scene
        // reloads into later days.
        deadPeople = DeadPeople;
        foodOnPlate = false;
        dayEnded = false;
        gameEnded = false;
        secondsLeft = timeOfDaySeconds;
        secondTimer = 0;
        mad = gameObject.GetComponent<Mad>();
        manager = this;
    }
    private void Update()
    {
        if (gameEnded == false)
        {
            totalTime += Time.deltaTime;
        }
        // The day clock also stops while food is on the plate, unlike totalTime.
        if (!Speech.isSpeaking && !foodOnPlate && gameEnded == false)
        {
            secondTimer += Time.deltaTime;
        }
        if (secondTimer >= 1 && secondsLeft > 0)
        {
            secondsLeft -= 1;
            secondTimer = 0;
        }
        if (secondsLeft == 0)
        {
            EndDay();
        }
        if (deadPeople.Count == 7)
        {
            EndGame();
        }
    }
    public void EndGame()
    {
        gameEnded = true;
        Debug.Log("Game Ended");
    }
    public void EndDay()
    {
        dayEnded = true;
        Debug.Log("Day Ended");
    }
}
