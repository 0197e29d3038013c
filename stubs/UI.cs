// Stand-in for Unity's UI package (Text, Button and its click event) and TextMesh Pro's TextMeshPro,
// only the members that the game's scripts and the example host call.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => calls.ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();

        /// <summary>
        /// The host's click: a button that is not interactable does nothing, as in the engine.
        /// </summary>
        public void Click()
        {
            if (interactable) onClick.Invoke();
        }
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text = "";
        public int sortingOrder;
    }
}
