using UnityEngine;
using UnityEngine.UI;

public class DegreesText : MonoBehaviour
{
    public Text text;
    public GrillCelle grillCelle;
    // Start is called before the first frame update
    void Start()
    {
        text = gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (grillCelle.degrees > 0)
        {
            text.text = (Mathf.Round(grillCelle.degrees*100)/100).ToString() + "C°";
            return;
        }
        text.text = "";
    }
}
