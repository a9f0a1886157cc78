// A plain stand-in for the Unity engine, which these machines lack: the UI parts and the input
// value that the scripts use.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public Action onClick;

        /// <summary>A click reaches onClick only while the button is shown.</summary>
        public void Click()
        {
            if (gameObject.activeSelf && enabled) onClick?.Invoke();
        }
    }
}

namespace UnityEngine.InputSystem
{
    /// <summary>Holds the value that the device gave.</summary>
    public class InputValue
    {
        readonly object value;
        public InputValue(object value) { this.value = value; }
        public T Get<T>() => (T)value;
        /// <summary>A button counts as pressed from half way down.</summary>
        public bool isPressed => value is float f && f >= 0.5f;
    }
}
