using UnityEngine;

public class tallerken : MonoBehaviour
{
    public SpriteRenderer foodSprite;
    public SpriteRenderer tallerkenSprite;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Manager.foodOnPlate)
        {
            tallerkenSprite.enabled = true;
            foodSprite.enabled = true;
            foodSprite.sprite = Manager.foodGraphic;
            foodSprite.transform.localScale = Manager.scale;
            foodSprite.color = Manager.farve;
        }
        else
        {
            tallerkenSprite.enabled = false;
            foodSprite.enabled = false;
        }
    }
}
