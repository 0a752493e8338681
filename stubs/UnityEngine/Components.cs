// Stand-in for the Unity engine's components: UI, audio, animation, physics and navigation, as the
// game's scripts use them. There is no renderer, sound device, physics or navmesh here: each keeps
// the state it was set to, and the host reports contacts. The engine itself does not run here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Material : Object { }

    /// <summary>No sound device: it keeps what it was asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }

        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state it was last told to play.</summary>
        public string state;
        public void Play(string stateName) { state = stateName; }
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public bool Play(string animation) { return true; }

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name))
                    states[name] = new AnimationState();
                return states[name];
            }
        }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    /// <summary>A contact, made by the host: the collider that hit.</summary>
    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
        public Color color;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>(); } }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// No navmesh: each frame it steps straight at its destination at its speed, and comes to rest
    /// once within the stopping distance.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 destination;
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0f; } }

        internal void Move(float deltaTime)
        {
            float left = remainingDistance;
            if (left > stoppingDistance)
                transform.position += (destination - transform.position) * (Math.Min(speed * deltaTime, left) / left);
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public bool carving;
        public float carvingTimeToStationary;
    }
}
