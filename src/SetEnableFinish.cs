/*
 * Any collider entering this trigger arms the finish line by setting WhoFirst.enablefinish.
 */
using UnityEngine;

public class SetEnableFinish : MonoBehaviour
{
    
    public GameObject playerCar;
   

    void OnTriggerEnter(Collider other)
    {
       
            WhoFirst.enablefinish = true;
            
            Debug.Log("доехал до этойхуйни");
        


    }
}
