// Stand-in for UnityEngine.UI.Button (Unity UI): a clickable element; a host taps it by calling the method it would run.
namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public override string ToString()
        {
            return $"Button[interactable={interactable}]";
        }
    }
}
