/*
 * On hover, swaps the view between two places by moving nextPlace 50 units left and this object's
 * parent 50 units right. It then marks itself as moved and its partner otherOpned as not.
 */
using UnityEngine;

public class opned : MonoBehaviour
{
    public GameObject nextPlace;
    public MouseObject mouseObject;
    public bool isAtNextPlace;
    public opned otherOpned;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnMouseOver()
    {
        ChangePlace();
    }
    public void ChangePlace()
    {
        // Refused while food is held, already moved, speech is active or food is plated.
        if (!mouseObject.holdingFood && !isAtNextPlace && !Speech.isSpeaking && !Manager.foodOnPlate)
        {
            Vector3 newPos = new Vector3(50, 0, 0);
            nextPlace.transform.position -= newPos;
            transform.parent.position += newPos;
            isAtNextPlace = true;
            otherOpned.GetComponent<opned>().isAtNextPlace = false;
        }
        
    }
}
