/*
 * Maps the chosen dropdown option to an opponent name stored in Player.currentenemycar. The first
 * option is applied at startup, and every later selection is applied as it changes.
 */
using Mono.Data.Sqlite;
using TMPro;
using UnityEngine;

public class ChooseEnemy : MonoBehaviour
{
    private TMP_Dropdown dropdown;

	private void Start()
	{
		dropdown = GetComponent<TMP_Dropdown>();
		// Applies option 0 once before the listener exists, so an opponent is set even if the
		// player never touches the dropdown.
		OnDropdownValueChanged(0);
		dropdown.onValueChanged.AddListener(OnDropdownValueChanged);
	}


    private void OnDropdownValueChanged(int index)
	{
		string selectedOption = dropdown.options[index].text;
        // Matches the exact option text, and any other text leaves Player.currentenemycar
        // unchanged.
        switch (selectedOption)
        {
            case "volga - easy":
                Player.currentenemycar = "volga";
                Debug.Log("выбрана волга");
                break;
            case "devyatka - medium":
                Player.currentenemycar = "devyatka";
                Debug.Log("выбрана девятка");
                break;
            case "chevrolet camaro - hard":
                Player.currentenemycar = "chevrolet camaro";
                Debug.Log("выбрана chevrolet camaro");
                break;
            case "свободный режим":
                Player.currentenemycar = "";
                Debug.Log("выбран свободный режим");
                break;

        }
	}
}
