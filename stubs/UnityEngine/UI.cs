// Stand-in for the Unity engine: the UI components and events that the game's scenes use.
namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text;
    }

    public class RawImage : Behaviour
    {
    }

    /// <summary>
    /// Unlike Unity's button, this one ignores the mouse; only onClick.Invoke presses it.
    /// </summary>
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}
