// Stand-in for the Unity engine, written for this project: plain records where the engine would
// draw, animate or play, the 3D collider a confiner takes, the navmesh agent, and the attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// A script's place in the order the player loop calls scripts in; lower runs first, 0 unless set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultExecutionOrder : Attribute
    {
        public readonly int order;

        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class Material : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    /// <summary>
    /// A blank placeholder with a blank texture.
    /// </summary>
    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D();
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Material material;
        public Material sharedMaterial { get => material; set => material = value; }
    }

    /// <summary>
    /// Keeps the bools set and the state last played or cross-faded.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string state { get; private set; }

        public void SetBool(string name, bool value) => bools[name] = value;
        public void Play(string stateName) => state = stateName;
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) => state = stateName;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Keeps whether it is playing and the clips played once.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) => played.Add(oneShot);
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }
}

namespace UnityEngine.UI
{
    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tilemap : Component
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Goes straight toward its destination at its speed each frame; there is no navmesh.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Move(float dt)
        {
            if (destination is Vector3 target)
            {
                Vector3 gap = target - transform.position;
                transform.position += gap.magnitude <= speed * dt ? gap : gap.normalized * speed * dt;
            }
        }
    }
}
