/*
 * Each frame points rawImage at the render texture that cameraToDisplay draws into.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraImageDisplay : MonoBehaviour
{
    public Camera cameraToDisplay;
    public RawImage rawImage;
    public GameObject car;

    private void Update()
    {
        rawImage.texture = cameraToDisplay.targetTexture;
    }
}
