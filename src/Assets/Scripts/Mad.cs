using UnityEngine;

public class Mad : MonoBehaviour
{
    public float degreesPerSecond;
    public float rawMaxTemp; //when good
    public float perfectTemp; //when perfekt
    public float maxTemp; //when burnt
    public float degrees;
    public string Name;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
