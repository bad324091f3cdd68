/*
 * Logs a debug message when left-clicked while hovering its collider.
 */
using UnityEngine;

public class ClickObject : MonoBehaviour
{
    private void OnMouseOver()
    {
        if(Input.GetKeyDown(KeyCode.Mouse0))
        {
            Debug.Log("HAJ");
        }
       
    }
}
