// Stand-in for the Unity engine, not Unity: sound, cameras, lights and canvases as plain state; nothing is heard or drawn.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    // Plays its clip until Pause or until the clip's length has passed in frames.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume { get; set; } = 1f;
        bool playing, paused;
        float played;

        public bool isPlaying => playing && !paused;

        public void Play()
        {
            playing = true;
            paused = false;
            played = 0f;
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        internal void Advance(float seconds)
        {
            if (isPlaying && (played += seconds) >= clip.length)
            {
                playing = false;
            }
        }
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class Canvas : Behaviour
    {
    }
}
