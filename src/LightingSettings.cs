/*
 * At startup finds every active Light in the loaded scenes and logs each one's intensity.
 */
using UnityEngine;

public class LightingSettings : MonoBehaviour
{
    public float intensityMultiplier = 1f;

    private void Start()
    {
        ApplyLightingSettings();
    }

    private void ApplyLightingSettings()
    {
        Light[] lights = FindObjectsOfType<Light>();

        foreach (Light light in lights)
        {
            Debug.Log(light.intensity);
            
        }
    }
}
