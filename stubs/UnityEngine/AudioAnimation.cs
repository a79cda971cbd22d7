// Stand-in for Unity's audio, animation and particle types, kept as data (nothing is heard or drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
    }

    // Triggers are kept by name; a trigger stays set and reads back through GetBool.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        HashSet<string> triggers;

        HashSet<string> T => triggers ??= new HashSet<string>();

        public bool GetBool(string name) => T.Contains(name);
        public void SetTrigger(string name) => T.Add(name);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public Color startColor = Color.white;
        MinMaxCurve vz;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public VelocityOverLifetimeModule velocityOverLifetime => new VelocityOverLifetimeModule { ps = this };

        // As in Unity, a module is a handle: setting its curves writes to the particle system.
        public struct VelocityOverLifetimeModule
        {
            internal ParticleSystem ps;
            public MinMaxCurve z { get => ps.vz; set => ps.vz = value; }
        }

        public struct MinMaxCurve
        {
            public float constantMax;
        }
    }
}

namespace UnityEngine.Audio
{
    // Exposed parameters are kept by name.
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
