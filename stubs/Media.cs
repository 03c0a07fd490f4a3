// Stand-in of the Unity engine's sprites, animator, audio and UI text: no picture and no sound device,
// only the values the scripts set, and the names of the clips played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public int GetInteger(string name) => integers.GetValueOrDefault(name);

        public void SetInteger(string name, int value) => integers[name] = value;
    }

    public class AudioClip : Object
    {
        /// <summary>Host-facing: a silent clip under a name.</summary>
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Component
    {
        /// <summary>Host-facing: the names of the clips played, in order.</summary>
        public static readonly List<string> played = new List<string>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip.name);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
