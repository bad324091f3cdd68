using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnToMenuButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ReturnToMenu()
    {
        Manager.score = 0;
        Manager.numberOfDead = 0;
        Manager.DeadPeople = new List<string>();
        Manager.timeOfDaySeconds = 60;
        Manager.dayCount = 1;
        Manager.speedup = 1;
        Manager.patienceDecrease = 0;
        Manager.totalTime = 0;
        SceneManager.LoadScene("Menu");
    }
}
