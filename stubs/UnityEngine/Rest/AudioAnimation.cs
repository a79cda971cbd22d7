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
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
    }

    // Parameters are kept by name; a trigger reads back through GetBool until reset.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        Dictionary<string, float> parameters;

        Dictionary<string, float> P => parameters ??= new Dictionary<string, float>();

        public void SetFloat(string name, float value) => P[name] = value;
        public float GetFloat(string name) => P.TryGetValue(name, out float v) ? v : 0f;
        public bool GetBool(string name) => GetFloat(name) != 0f;
        public void SetTrigger(string name) => P[name] = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public Color startColor = Color.white;
        MinMaxCurve vx, vy, vz;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public VelocityOverLifetimeModule velocityOverLifetime => new VelocityOverLifetimeModule { ps = this };

        // As in Unity, a module is a handle: setting its curves writes to the particle system.
        public struct VelocityOverLifetimeModule
        {
            internal ParticleSystem ps;
            public MinMaxCurve x { get => ps.vx; set => ps.vx = value; }
            public MinMaxCurve y { get => ps.vy; set => ps.vy = value; }
            public MinMaxCurve z { get => ps.vz; set => ps.vz = value; }
        }

        public struct MinMaxCurve
        {
            public float constant, constantMin, constantMax;

            public MinMaxCurve(float constant) { this.constant = constantMin = constantMax = constant; }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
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
