// Stand-in for UnityEngine.EventSystems.UIBehaviour (Unity UI): the base of every UI component; adds nothing here.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
