/*
 * Applies its stored resolution through ScreenResolutionManager when UpdateResolution is called.
 */
using UnityEngine;

public class ResolutionOption : MonoBehaviour
{
    public Resolution resolution;
    public void UpdateResolution()
    {
        ScreenResolutionManager.SetResolution(resolution);
    }

}
