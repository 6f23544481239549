// Stand-in for UnityEngine.UI.BaseMeshEffect (Unity UI): the base of components that alter a graphic's mesh; no mesh exists here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
    }
}
