/*
 * Each frame, writes Manager.totalTime into this object's UI Text in the same layout as the
 * countdown. The text is a label line, then minutes and a colon only after a full minute, then the
 * remaining seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalTimeCounter : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Mathf.FloorToInt(Manager.totalTime/60) > 0)
        {
            gameObject.GetComponent<Text>().text = "Tid Brugt" + "\n" + (Mathf.FloorToInt((Manager.totalTime/60))).ToString() + ":";
        }
        else
        {
            gameObject.GetComponent<Text>().text = "Tid Brugt" + "\n"; 
        }

        if(Manager.totalTime - Mathf.FloorToInt((Manager.totalTime/60))*60 >= 10)
        {
            // The remainder is floored here before printing, so any fractional part is dropped.
            // For 75 the minutes are 1 and the remainder is 15, giving "1:15".
            gameObject.GetComponent<Text>().text += Mathf.FloorToInt(Manager.totalTime - Mathf.FloorToInt((Manager.totalTime/60))*60).ToString();
        }
        else if(Manager.totalTime - Mathf.FloorToInt((Manager.totalTime/60))*60 < 10 && Mathf.FloorToInt((Manager.totalTime/60)) > 0)
        {
            // A zero pad is added only when a minutes prefix precedes the seconds. So 63 shows
            // "1:03", while 8 shows just "8".
            gameObject.GetComponent<Text>().text +=  "0" + Mathf.FloorToInt(Manager.totalTime - Mathf.FloorToInt((Manager.totalTime/60))*60).ToString();
        }
        else if(Manager.totalTime - Mathf.FloorToInt((Manager.totalTime/60))*60 < 10)
        {
            gameObject.GetComponent<Text>().text += Mathf.FloorToInt(Manager.totalTime - Mathf.FloorToInt((Manager.totalTime/60))*60).ToString();
        }
    }
}
