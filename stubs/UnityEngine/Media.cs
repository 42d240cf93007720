// A plain stand-in for the Unity engine: sprites, animation, sound and UI text, kept as plain values.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        //the text view draws no animation
        public void SetTrigger(string name) { }

        public void SetInteger(string name, int value) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    //Player.cs names this namespace; nothing in it is called
    public static class SceneManager { }
}
