// Stand-in for UnityEngine.Screen: the device screen's size; setting a resolution is logged.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
            Debug.Log($"Screen set to {width} x {height} (fullscreen {fullscreen})");
        }
    }
}
