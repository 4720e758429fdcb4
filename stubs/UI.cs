// A stand-in for Unity UI, its events and TextMeshPro: the members that the game's scripts use. Not Unity's code.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action listeners;

        public void AddListener(Action call) {
            listeners += call;
        }

        public void Invoke() {
            listeners?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Image : Component
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
