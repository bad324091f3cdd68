/*
 * Each frame, shows the guide entry at index, so temps and image need at least as many entries as
 * name. NextItem steps forward and wraps: with 3 items, index 2 goes to 3 and then resets to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NextButton : MonoBehaviour
{
    public List<string> name;
    public List<string> temps;
    public List<Sprite> image;
    public int index;
    public Text nameUI;
    public Text tempUI;
    public Image imageUI;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        nameUI.text = name[index] + " Guide";
        tempUI.text = temps[index];
        imageUI.sprite = image[index];
    }
    public void NextItem()
    {
        if (index < name.Count)
        {
            index += 1;
        }
        if (index == name.Count)
        {
            index = 0;
        }
    }
}
