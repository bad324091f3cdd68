using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NextDayButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.parent.GetChild(0).GetComponent<Text>().text = "Tillykke du klarede\nDag " + Manager.dayCount;
    }
    public void NextDay()
    {
        Manager.speedup *= 1.5f;
        Manager.timeOfDaySeconds += 30;
        Manager.dayCount += 1;
        Manager.patienceDecrease += 2;
        Manager.DeadPeople = Manager.manager.deadPeople;
        SceneManager.LoadScene("Game");
    }
}
