// Stand-in for the Unity engine's animation, audio, particles, screen and textures. There is no
// renderer or sound device: what would be seen or heard is printed.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void SetTrigger(string triggerName) { Debug.Log(name + " animator: " + triggerName); }
    }

    public class AudioSource : Behaviour
    {
        public void Play() { Debug.Log("sound on " + name); }
    }

    public class ParticleSystem : Component
    {
        public void Play() { Debug.Log("particles on " + name); }
    }

    public static class Screen
    {
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public enum TextureFormat { RGB24 }

    // Blank pixels: there is nothing rendered to read back.
    public class Texture2D : Object
    {
        public readonly int width, height;
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGB24, bool mipmap = false)
        {
            this.width = width;
            this.height = height;
            name = "Texture2D";
        }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }
}
