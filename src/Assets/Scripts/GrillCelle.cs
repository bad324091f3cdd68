/*
 * Heats one grill cell. While it holds an item and nothing is paused, degrees rise by
 * degreesPerSecond scaled by Manager.speedup, and emptying the cell resets them to zero. Each
 * frame its child sprite is tinted by heat.
 */
using UnityEngine;

public class GrillCelle : MonoBehaviour
{
    public float degreesPerSecond;
    public float rawMaxTemp; //when good
    public float perfectTemp; //when perfekt
    public float maxTemp; //when burnt
    public float degrees;
    public string Name;
    public bool hasItem;
    public SpriteRenderer sprite;
    void Awake()
    {
        sprite = transform.GetChild(0).GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (hasItem && !Speech.isSpeaking && !Manager.gameEnded && !Manager.dayEnded)
        {
            degrees += Time.deltaTime * degreesPerSecond * Manager.speedup;
        }
        else if (!hasItem)
        {
            degrees = 0;
        }
        //ColorChanger
        float Red = Mathf.Round(255 - (degrees/maxTemp)*100); 
        float Green = Mathf.Round(255 - (degrees / maxTemp) * 160);
        float Blue = Mathf.Round(255 - (degrees / maxTemp) * 250);
        if (Red <= 0)
        {
            Red = 0;
        }
        if (Green <= 0)
        {
            Green = 0;
        }
        if (Blue <= 0)
        {
            Blue = 0;
        }
        Color col = new Color32((byte)Red,(byte)Green, (byte)Blue, 255);
        sprite.color = col;
    }
}
