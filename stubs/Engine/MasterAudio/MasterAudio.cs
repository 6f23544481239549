// Stand-in for DarkTonic.MasterAudio.MasterAudio (Master Audio): plays nothing; a sound played is printed with its position.
namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static void PlaySound3DAtVector3AndForget(string sType, UnityEngine.Vector3 sourcePosition)
        {
            UnityEngine.Debug.Log("MasterAudio: " + sType + " at " + sourcePosition);
        }
    }
}
