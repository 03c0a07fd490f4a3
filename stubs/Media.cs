// Stand-in of the Unity engine's sprites, animator, audio and UI text: no picture and no sound device,
// only the values the scripts set, and the names of the clips played. A sound is cut when its source's
// object goes inactive: one started in a frame is heard only if that object is still active at the frame's end.
using System.Collections.Generic;
using System.Linq;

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
        /// <summary>Host-facing: the names of the clips heard, in order.</summary>
        public static readonly List<string> played = new List<string>();
        static readonly List<(AudioSource source, string clip)> started = new List<(AudioSource, string)>();

        public void PlayOneShot(AudioClip clip) => started.Add((this, clip.name));

        /// <summary>At a frame's end: the sounds started on a source that is still active are heard.</summary>
        internal static void Hear()
        {
            played.AddRange(started.Where(s => s.source.gameObject.activeInHierarchy).Select(s => s.clip));
            started.Clear();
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
