/*
 * Counts down from 4 with the game paused at time scale zero, then StartRace restores normal time
 * and hides the counter. Pressing Space during the countdown starts the race at once.
 */
using UnityEngine;
using TMPro;

public class StartGame : MonoBehaviour
{
    public TMP_Text timerText;
    private float timer;
    
    public GameObject[] enemyCars; // Массив объектов с врагами
    
  
    
    void Start()
    {
    timer = 4f;
    StartCoroutine(CountdownTimer());
       
    }

    System.Collections.IEnumerator CountdownTimer()
    {
        Time.timeScale = 0f;
        while (timer > 0)
        {
           
            // Realtime waits keep the countdown running while time scale is zero, and the display
            // shows 3, 2, 1 and 0.
            yield return new WaitForSecondsRealtime(1);
            timer--;
            UpdateTimerText();

            // With one second left, the active enemy car is handed to WhoFirst; if several are
            // active, the last one in the array is kept.
            if (timer == 1)
            {
                // Перебираем объекты с врагами
                foreach (GameObject enemyCar in enemyCars)
                {
                    // Проверяем, активен ли объект
                    if (enemyCar.activeSelf)
                    {
                        // Запоминаем активного врага
                        Debug.Log(enemyCar.name +  " сделан активным");
                        WhoFirst.enemyCar = enemyCar;
                    }
                }
            }

            
        }

        StartRace();
    }

    void UpdateTimerText()
    {
        timerText.text = timer.ToString("F0");
    }

    void StartRace()
    {
        Time.timeScale = 1f;
        isTimerActive = false;
        timerText.enabled = false;
    }

    private bool isTimerActive = true;




    void Update()
    {
       
        if (isTimerActive && Input.GetKeyDown(KeyCode.Space))
        {
            // Остановка корутины
            StopCoroutine(CountdownTimer());
            StartRace();
        }
    }

}
