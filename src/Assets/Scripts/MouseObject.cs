/*
 * Lets the cursor drag food between food sources, grill cells and a plate, and lets a click on a
 * character either start a conversation or serve the plated dish to them. The carried item's
 * sprite, colour, rotation and scale live on this object's own SpriteRenderer and transform, and
 * its cooking values live in this object's own Mad component, which acts as a buffer copied into
 * and out of grill cells. Plated food is published through static Manager fields, which the
 * serving branch later reads to pick the character's lines and change Manager.score and
 * Manager.orderNumber.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseObject : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    Vector2 mousePosition;
    /// <summary>
    /// Each mask limits one raycast to one kind of target: food sources, grill cells, characters,
    /// or the plate.
    /// </summary>
    public LayerMask foodLayerMask;
    public LayerMask celleLayerMask;
    public LayerMask characterLayerMask;
    public LayerMask tallerkenLayerMask;
    SpriteRenderer sprite;
    /// <summary>
    /// True while the Mad buffer and sprite hold a carried item; the cell branches check it so a
    /// full hand cannot take from a cell and an empty hand cannot fill one.
    /// </summary>
    public bool holdingFood;
    /// <summary>
    /// Set in Start to the Mad component on this same object, not to the clicked food.
    /// </summary>
    public Mad food;
    GrillCelle celle;
    public opned opNed;
    public Speech speech;
    // Start is called before the first frame update
    void Start()
    {
        // Both components must sit on this object, or the copy steps below fail.
        sprite = gameObject.GetComponent<SpriteRenderer>();
        food = gameObject.GetComponent<Mad>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The fixed z of -7 keeps the carried sprite at one depth in front of the scene, wherever
        // the cursor is.
        Vector3 pos = new Vector3(mousePosition.x, mousePosition.y, -7);
        transform.position = pos;
        // Only the direction of this ray is used; every raycast below starts from the cursor's
        // world position instead of the camera.
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        //når venstre museknap trykkes og der er et objekt i foodlayerlayermask:
        if (Input.GetKeyDown(KeyCode.Mouse0) && Physics.Raycast(transform.position, ray.direction, out hit, Mathf.Infinity, foodLayerMask))
        {
            // Picking up from a food source copies its look and all six Mad values without
            // changing the source, and does not check holdingFood, so it replaces anything already
            // carried.
            holdingFood = true;
            sprite.color = hit.collider.transform.GetComponent<SpriteRenderer>().color;
            Debug.Log(hit.collider.name);
            sprite.sprite = hit.collider.GetComponent<SpriteRenderer>().sprite;
            transform.rotation = hit.collider.transform.rotation;
            transform.localScale = hit.collider.transform.lossyScale;
            food.degreesPerSecond = hit.collider.GetComponent<Mad>().degreesPerSecond;
            food.rawMaxTemp = hit.collider.GetComponent<Mad>().rawMaxTemp;
            food.perfectTemp = hit.collider.GetComponent<Mad>().perfectTemp;
            food.maxTemp = hit.collider.GetComponent<Mad>().maxTemp;
            food.degrees = hit.collider.GetComponent<Mad>().degrees;
            food.Name = hit.collider.GetComponent<Mad>().Name;
        }
        else if (Input.GetKeyDown(KeyCode.Mouse0) && Physics.Raycast(transform.position, ray.direction, out hit, Mathf.Infinity, celleLayerMask) && !holdingFood && hit.collider.GetComponent<GrillCelle>().hasItem == true)
        {
            holdingFood = true;
            // Child 0 of a grill cell is the sprite that shows its item; blanking it empties the
            // cell visually.
            sprite.sprite = hit.collider.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
            sprite.color = hit.collider.transform.GetChild(0).GetComponent<SpriteRenderer>().color;
            transform.rotation = hit.collider.transform.GetChild(0).transform.rotation;
            transform.localScale = hit.collider.transform.GetChild(0).transform.localScale;
            hit.collider.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = null;
            // The cell's current degrees come along, so cooking progress carries over to wherever
            // the item goes next.
            food.degreesPerSecond = hit.collider.GetComponent<GrillCelle>().degreesPerSecond;
            food.rawMaxTemp = hit.collider.GetComponent<GrillCelle>().rawMaxTemp;
            food.perfectTemp = hit.collider.GetComponent<GrillCelle>().perfectTemp;
            food.maxTemp = hit.collider.GetComponent<GrillCelle>().maxTemp;
            food.degrees = hit.collider.GetComponent<GrillCelle>().degrees;
            food.Name = hit.collider.GetComponent<GrillCelle>().Name;
            hit.collider.GetComponent<GrillCelle>().hasItem = false;
        }
        else if (Input.GetKeyUp(KeyCode.Mouse0) && Physics.Raycast(transform.position, ray.direction, out hit, Mathf.Infinity, celleLayerMask) && holdingFood && hit.collider.GetComponent<GrillCelle>().hasItem == false)
        {
            // Dropping on an empty cell mirrors the pickup: the look goes to child 0, and the Mad
            // values and hasItem = true go to the GrillCelle.
            hit.collider.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = sprite.sprite;
            hit.collider.transform.GetChild(0).GetComponent<SpriteRenderer>().color = sprite.color;
            hit.collider.transform.GetChild(0).localScale = transform.localScale;
            hit.collider.transform.GetChild(0).rotation = transform.rotation;
            celle = hit.collider.GetComponent<GrillCelle>();
            celle.degreesPerSecond = food.degreesPerSecond;
            celle.rawMaxTemp = food.rawMaxTemp;
            celle.perfectTemp = food.perfectTemp;
            celle.maxTemp = food.maxTemp;
            celle.degrees = food.degrees;
            celle.Name = food.Name;
            celle.hasItem = true;
            // Clearing the cursor sprite and holdingFood ends the carry so the next press starts
            // fresh.
            sprite.sprite = null;
            holdingFood = false;
        }
        else if (Input.GetKeyUp(KeyCode.Mouse0) && Physics.Raycast(transform.position, ray.direction, out hit, Mathf.Infinity, tallerkenLayerMask) && holdingFood)
        {
            // The plate reads these static fields, so only one plated dish exists at a time; the
            // scale stored is ten times the carried object's world scale, and degreesPerSecond is
            // not copied.
            Manager.foodGraphic = sprite.sprite;
            Manager.scale = new Vector3(transform.lossyScale.x * 10, transform.lossyScale.y * 10, transform.lossyScale.z * 10);
            Manager.farve = sprite.color;
            sprite.sprite = null;
            holdingFood = false;
            Manager.mad.Name = food.Name;
            Manager.mad.degrees = food.degrees;
            Manager.mad.rawMaxTemp = food.rawMaxTemp;
            Manager.mad.perfectTemp = food.perfectTemp;
            Manager.mad.maxTemp = food.maxTemp;
            // ChangePlace runs before foodOnPlate is set, so both happen in the same frame as the
            // release.
            opNed.ChangePlace();
            Manager.foodOnPlate = true;
        }
        else if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            // Releasing anywhere else discards the carried item; nothing is returned to where it
            // came from.
            sprite.sprite = null;
            holdingFood = false;
        }
        // This second chain is checked every frame apart from the carry chain above; with an empty
        // plate, a character click starts talk only when no speech is running.
        if (Input.GetKeyDown(KeyCode.Mouse0) && Physics.Raycast(transform.position, ray.direction, out hit, Mathf.Infinity, characterLayerMask) && Speech.isSpeaking == false && Manager.foodOnPlate == false)
        {
            hit.collider.GetComponent<CharacterScript>().ClickedOn();
            speech.character = hit.collider.GetComponent<CharacterScript>();
        }
        else if (Input.GetKeyDown(KeyCode.Mouse0) && Physics.Raycast(transform.position, ray.direction, out hit, Mathf.Infinity, characterLayerMask) && Manager.foodOnPlate == true && hit.collider.GetComponent<CharacterScript>().madValg != null)
        {
            // Serving needs a plated dish and a character whose madValg is still set, so a
            // character whose order was already closed is ignored here.
            speech.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = hit.collider.GetComponent<CharacterScript>().navn;
            speech.character = hit.collider.GetComponent<CharacterScript>();
            if (Manager.mad.Name != hit.collider.GetComponent<CharacterScript>().madValg.Name)
            {
                // A wrong dish costs 5 points but keeps madValg and orderNumber, so the order
                // stays open; the dish is still lost when foodOnPlate is cleared below.
                speech.lines = hit.collider.GetComponent<CharacterScript>().wrongLines;
                Manager.score -= 5;
            }
            else if (Manager.mad.degrees < Manager.mad.rawMaxTemp)
            {
                // Raw food closes the order, costs 40 points, hides the patience indicator and
                // marks the character dead.
                speech.lines = hit.collider.GetComponent<CharacterScript>().rawLines;
                hit.collider.GetComponent<CharacterScript>().madValg = null;
                hit.collider.GetComponent<CharacterScript>().patienceTimer = 0;
                Manager.orderNumber -= 1;
                Manager.score -= 40;
                hit.collider.GetComponent<CharacterScript>().patienceInd.gameObject.SetActive(false);
                hit.collider.GetComponent<CharacterScript>().lostPatience = true;
                hit.collider.GetComponent<CharacterScript>().isDead = true;
            }
            else if (Manager.mad.degrees < Manager.mad.maxTemp)
            {
                // Between rawMaxTemp and maxTemp the order is closed with thanks and a score of up
                // to 20.
                speech.lines = hit.collider.GetComponent<CharacterScript>().thankingLines;
                hit.collider.GetComponent<CharacterScript>().madValg = null;
                hit.collider.GetComponent<CharacterScript>().patienceTimer = 0;
                Manager.orderNumber -= 1;
                if (Manager.mad.degrees > Manager.mad.perfectTemp && Manager.mad.degrees > 0)
                {
                    // Above perfect the points fall toward 0 at maxTemp: with perfectTemp 60,
                    // maxTemp 80 and degrees 70, (1 - 10/20) * 20 gives 10.
                    Manager.score += Mathf.RoundToInt((1-((Manager.mad.degrees - Manager.mad.perfectTemp) / (Manager.mad.maxTemp - Manager.mad.perfectTemp)))*20);
                }
                else if (Manager.mad.degrees < Manager.mad.perfectTemp && Manager.mad.degrees > 0)
                {
                    // Below perfect the points rise from 0 at rawMaxTemp: with rawMaxTemp 40,
                    // perfectTemp 60 and degrees 50, (10/20) * 20 gives 10.
                    Manager.score += Mathf.RoundToInt(((Manager.mad.degrees - Manager.mad.rawMaxTemp) / (Manager.mad.perfectTemp - Manager.mad.rawMaxTemp)) * 20);
                }
                else if (Manager.mad.degrees <= 0)
                {
                    Manager.score += 0;
                }
                hit.collider.GetComponent<CharacterScript>().patienceInd.gameObject.SetActive(false);
                hit.collider.GetComponent<CharacterScript>().lostPatience = true;
            }
            else if (Manager.mad.degrees > Manager.mad.maxTemp)
            {
                // Burnt food is treated like raw food: closed order, minus 40, character marked
                // dead.
                speech.lines = hit.collider.GetComponent<CharacterScript>().burntLines;
                hit.collider.GetComponent<CharacterScript>().madValg = null;
                hit.collider.GetComponent<CharacterScript>().patienceTimer = 0;
                Manager.orderNumber -= 1;
                Manager.score -= 40;
                hit.collider.GetComponent<CharacterScript>().patienceInd.gameObject.SetActive(false);
                hit.collider.GetComponent<CharacterScript>().lostPatience = true;
                hit.collider.GetComponent<CharacterScript>().isDead = true;
                hit.collider.GetComponent<CharacterScript>().isDead = true;
            }
            // The plate empties after every serving attempt, and activating the speech object
            // shows the lines chosen above.
            Manager.foodOnPlate = false;
            speech.gameObject.SetActive(true);
        }
    }
}
