// Stand-in for Unity's UI Button (the engine is not on this machine): a click event and whether
// the button takes clicks (the host clicks it; nothing is drawn).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }
}
