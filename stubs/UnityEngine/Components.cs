// Stand-in for the game engine (not the engine): its built-in components keep the state that the
// scripts set; nothing is drawn, played or simulated.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        internal AudioClip played;
        /// <summary>
        /// In this stub the clip is only recorded, not played as in Unity.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => played = clip;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        internal string state;
        public void Play(string stateName) => state = stateName;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        internal int plays;
        public void Play() => plays++;
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }

    // An orthographic camera over a 1920 x 1080 screen.
    public class Camera : Behaviour
    {
        internal const float Width = 1920, Height = 1080;
        public float orthographicSize = 5;
        public static Camera main => Engine.MainCamera();

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unit = orthographicSize / (Height / 2);
            Vector3 at = transform.position;
            // Unlike Unity, screen.z is ignored here; the point keeps the camera's z.
            return new Vector3(at.x + (screen.x - Width / 2) * unit, at.y + (screen.y - Height / 2) * unit, at.z);
        }

        internal Vector3 WorldToScreenPoint(Vector2 world)
        {
            float unit = orthographicSize / (Height / 2);
            Vector3 at = transform.position;
            return new Vector3((world.x - at.x) / unit + Width / 2, (world.y - at.y) / unit + Height / 2);
        }
    }
}
