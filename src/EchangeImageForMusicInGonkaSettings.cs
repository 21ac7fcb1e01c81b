/*
 * Adds a click handler to this object's Button that flips its image between the play and stop
 * sprites.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EchangeImageForMusicInGonkaSettings : MonoBehaviour
{
    public Sprite play;
    public Sprite stop;
    Button button;
    private void Start()
    {
        button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(ExchangeImage);
        }
        else
        {
            Debug.LogError("QuitButton script requires a Button component.");
        }
    }

    private void ExchangeImage()
    {
        // Any sprite other than play, including an unset one, is replaced by play.
        if (button.image.sprite == play) 
        {
            button.image.sprite = stop;
        }
        else
        {
            button.image.sprite = play;
        }
    }
}
