/*
 * Prepares the race scene from the enemy name in Player.currentenemycar. An enemy whose object
 * name matches is moved to a fixed start point and activated. An empty or null name disables both
 * finish objects instead.
 */
using UnityEngine;

public class SettingsForGame : MonoBehaviour
{
    
    public GameObject[] enemycars;
    public GameObject finishenable;
    public GameObject setfinishenable;
    
   
    void Start()
    {
        if (!string.IsNullOrEmpty(Player.currentenemycar))
        {
            Debug.Log("текущий враг " + Player.currentenemycar);
            
            foreach (GameObject car in enemycars)
            {
                if (car.name == Player.currentenemycar)
                {
                    car.transform.position = new Vector3(22.45f, 0.2341232f, -80.92f);
                    car.SetActive(true);
                }
            }
        }
        else if (Player.currentenemycar == "")
        {
            // Only the empty string reaches this branch, because a non-empty name took the first
            // one; a null name falls to the else.
            setfinishenable.SetActive(false);
            finishenable.SetActive(false);
            Debug.Log("выбран свободный режим");
        }
        else
        {
            setfinishenable.SetActive(false);
            finishenable.SetActive(false);
            Debug.Log("враг не выбран");
        }
    }
}
