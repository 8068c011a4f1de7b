// Stand-in for the Unity engine: events, UI, TextMeshPro, scenes and the input system.
using UnityEngine;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        // The scene is built at the end of the frame, from the builder the host registered.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Host.Load(sceneName);
    }
}

namespace UnityEngine.InputSystem
{
    public class KeyControl
    {
        readonly KeyCode key;
        internal KeyControl(KeyCode key) { this.key = key; }
        public bool wasPressedThisFrame => Input.GetKeyDown(key);
    }

    public class Keyboard
    {
        public static Keyboard current { get; } = new Keyboard();
        public KeyControl digit1Key { get; } = new KeyControl(KeyCode.Alpha1);
        public KeyControl digit2Key { get; } = new KeyControl(KeyCode.Alpha2);
        public KeyControl digit3Key { get; } = new KeyControl(KeyCode.Alpha3);
        public KeyControl digit4Key { get; } = new KeyControl(KeyCode.Alpha4);
    }

    public class InputAction
    {
        bool on;
        // The value the host sets; it reads as the default while the action is disabled.
        public object value;
        public void Enable() => on = true;
        public void Disable() => on = false;
        public T ReadValue<T>() where T : struct => on && value is T v ? v : default;
    }

    public class InputValue
    {
        readonly object value;
        public InputValue(object value) { this.value = value; }
        public T Get<T>() where T : struct => (T)value;
    }
}
