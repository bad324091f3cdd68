/*
 * Each frame, rebuilds this object's UI Text from Manager.secondsLeft. The text is a label line,
 * then the whole minutes with a colon only if at least one full minute remains, then the leftover
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Minutes are secondsLeft/60 floored. For 125 that gives 2, so the text starts with the
        // label, a newline and "2:".
        if(Mathf.FloorToInt(Manager.secondsLeft/60) > 0)
        {
            gameObject.GetComponent<UnityEngine.UI.Text>().text = "Tid" + "\n" + (Mathf.FloorToInt((Manager.secondsLeft/60))).ToString() + ":";
        }
        else
        {
            gameObject.GetComponent<UnityEngine.UI.Text>().text = "Tid" + "\n"; 
        }

        // The seconds left after the whole minutes are removed choose the branch. For 125 that is
        // 5 with 2 minutes, so it is padded to "2:05". For 7 there are no minutes, so it shows a
        // plain "7".
        if(Manager.secondsLeft - Mathf.FloorToInt((Manager.secondsLeft/60))*60 > 9)
        {
            gameObject.GetComponent<UnityEngine.UI.Text>().text += (Manager.secondsLeft - Mathf.FloorToInt((Manager.secondsLeft/60))*60).ToString();
        }
        else if(Manager.secondsLeft - Mathf.FloorToInt((Manager.secondsLeft/60))*60 < 10 && Mathf.FloorToInt((Manager.secondsLeft/60)) > 0)
        {
            gameObject.GetComponent<UnityEngine.UI.Text>().text +=  "0" + (Manager.secondsLeft - Mathf.FloorToInt((Manager.secondsLeft/60))*60).ToString();
        }
        else if(Manager.secondsLeft - Mathf.FloorToInt((Manager.secondsLeft/60))*60 < 10)
        {
            gameObject.GetComponent<UnityEngine.UI.Text>().text += (Manager.secondsLeft - Mathf.FloorToInt((Manager.secondsLeft/60))*60).ToString();
        }
    }
}
