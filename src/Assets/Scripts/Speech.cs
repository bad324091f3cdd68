/*
 * Runs the dialogue box. Enabling it sets the static isSpeaking flag, which pauses the customers,
 * grills and day clock, and it starts typing the first line. After a line finishes, each click
 * types the next one, and the click after the last line closes the box, clears isSpeaking and
 * calls Die on a character marked isDead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Speech : MonoBehaviour
{
    public static bool isSpeaking;
    public List<string> lines = new List<string>();
    public int lineNumber;
    public float speechDelay;
    public bool isWriting;
    public CharacterScript character;
    void OnEnable()
    {
        isSpeaking = true;
        lineNumber = 0;
        StartCoroutine(fillLines());
    }

    // Update is called once per frame
    void Update()
    {
        // isWriting keeps a second coroutine from starting, and lineNumber only advances when a
        // line finishes, so a click during typing is ignored here.
        if (Input.GetKeyDown(KeyCode.Mouse0) && !isWriting && lineNumber < lines.Count)
        {
            StartCoroutine(fillLines());
        }
        if (Input.GetKeyDown(KeyCode.Mouse0) && !isWriting && lineNumber == lines.Count)
        {
            if (character.isDead == true)
            {
                character.Die();
            }
            gameObject.SetActive(false);
            isSpeaking = false;
        }
    }
    void Start()
    {
        
    }
    public IEnumerator fillLines()
    {
        transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "";
        isWriting = true;
        foreach (char letter in lines[lineNumber])
        {
            // Holding the mouse halves the wait before each letter, e.g. a speechDelay of 0.05 s
            // becomes 0.025 s.
            if(Input.GetKey(KeyCode.Mouse0))
            {
                yield return new WaitForSeconds(speechDelay/2);
            }
            else 
            {
                yield return new WaitForSeconds(speechDelay);
            }
            transform.GetChild(0).GetChild(0).GetComponent<Text>().text += letter.ToString();
        }
        isWriting = false;
        lineNumber++;
    }
}
