// Stand-in for Unity's device and world: Input (set by the host), Camera over a fixed 1280x720
// screen, plain physics (box colliders, raycasts, rigid bodies that slide, fall and land, triggers),
// renderers and assets with names only, audio that plays nothing, and WWW as a real HTTP GET.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Only these keys exist, numbered from 0, unlike Unity's KeyCode, which has many more keys
    /// with their own numeric values.
    /// </summary>
    public enum KeyCode { None, A, S, Escape, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9 }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        static bool button, lastButton;
        static Vector3 lastMouse;
        static readonly Vector2[] lastTouch = new Vector2[2];
        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && lastKeys.Contains(key);
        /// <summary>
        /// Only button 0 is tracked; buttons 1 and 2 always give false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int b) => b == 0 && button;
        public static bool GetMouseButtonDown(int b) => b == 0 && button && !lastButton;
        public static bool GetMouseButtonUp(int b) => b == 0 && !button && lastButton;

        /// <summary>"Mouse X" and "Mouse Y": the pointer's move in this frame, a tenth of its pixels.</summary>
        public static float GetAxis(string axis) =>
            axis == "Mouse X" ? (mousePosition.x - lastMouse.x) * 0.1f : axis == "Mouse Y" ? (mousePosition.y - lastMouse.y) * 0.1f : 0;

        /// <summary>For the host: holds or releases a key from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }

        /// <summary>For the host: the pointer and the left button from the next frame on.</summary>
        public static void SetMouse(Vector3 position, bool down) { mousePosition = position; button = down; }

        /// <summary>For the host: finger 0, or finger 1 beside it, in the next frame; deltaPosition is its move
        /// since its last frame. Like a phone, the pointer follows the first finger.</summary>
        public static void SetTouch(int finger, Vector2 position, TouchPhase phase)
        {
            Vector2 delta = phase == TouchPhase.Began ? default : position - lastTouch[finger];
            touches = touches.Take(finger).Append(new Touch { position = position, deltaPosition = delta, phase = phase }).ToArray();
            lastTouch[finger] = position;
            if (finger == 0) mousePosition = position;
        }

        internal static void EndFrame()
        {
            lastKeys = new HashSet<KeyCode>(keys);
            lastButton = button;
            lastMouse = mousePosition;
            touches = new Touch[0];
        }

        internal static void Clear()
        {
            keys.Clear();
            button = false;
            mousePosition = lastMouse = Vector3.zero;
            EndFrame();
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The screen is always 1280 by 720 and the view 60 degrees, unlike Unity, which uses the
        /// real screen size and each camera's fieldOfView.
        /// </summary>
        const float W = 1280, H = 720, FieldOfView = 60;

        public static Camera main =>
            Engine.objects.FirstOrDefault(g => g.live && g.tag == "MainCamera" && g.GetComponent<Camera>() != null)?.GetComponent<Camera>();

        float Tan => (float)Math.Tan(FieldOfView * Mathf.Deg2Rad / 2);
        Vector3 Dir(Vector3 p) => new Vector3((p.x / W * 2 - 1) * Tan * W / H, (p.y / H * 2 - 1) * Tan, 1);
        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, transform.rotation * Dir(p));
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.rotation * (Dir(p) * p.z);

        /// <summary>For the host, to aim the pointer at an object.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / l.z / (Tan * W / H) + 1) / 2 * W, (l.y / l.z / Tan + 1) / 2 * H, l.z);
        }
    }

    public class PhysicMaterial : Object { public PhysicMaterial(string name) { this.name = name; } }

    public class Collider : Component
    {
        public bool isTrigger;
        public PhysicMaterial material;
    }

    public class BoxCollider : Collider
    {
        static float At(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
        /// <summary>
        /// The box's size is the object's scale and its center the object's position; Unity's
        /// BoxCollider also has its own size and center, which this stub lacks.
        /// </summary>
        Vector3 Half { get { Vector3 h = transform.lossyScale / 2; return new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z)); } }

        /// <summary>The world-axis box around the collider.</summary>
        internal (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 h = Half, c = transform.position;
            Quaternion r = transform.rotation;
            Vector3 a = r * new Vector3(h.x, 0, 0), b = r * new Vector3(0, h.y, 0), d = r * new Vector3(0, 0, h.z);
            var e = new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(d.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(d.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(d.z));
            return (c - e, c + e);
        }

        /// <summary>Where a ray from outside enters the turned box.</summary>
        internal bool Hit(Ray ray, out float t)
        {
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 o = inv * (ray.origin - transform.position), d = inv * ray.direction, h = Half;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(At(d, i)) < 1e-9) { if (Math.Abs(At(o, i)) > At(h, i)) { t = 0; return false; } continue; }
                float t1 = (-At(h, i) - At(o, i)) / At(d, i), t2 = (At(h, i) - At(o, i)) / At(d, i);
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            t = near;
            return far >= near && near > 0;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;
        public bool freezeRotation;
        /// <summary>
        /// Changes velocity at once by force / mass × deltaTime, whereas Unity's default
        /// ForceMode.Force applies the change at the next physics step using the fixed time step.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force / mass * Time.deltaTime;
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();
        const float Gravity = 9.81f, Friction = 4.9f, Skin = 0.05f;

        static List<BoxCollider> Colliders() => Engine.objects.Where(g => g.live).SelectMany(g => g.comps.OfType<BoxCollider>()).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity)
        {
            hit = default;
            foreach (var c in Colliders())
                if (c.Hit(ray, out float t) && t < maxDistance) { maxDistance = t; hit = new RaycastHit { collider = c, point = ray.GetPoint(t) }; }
            return hit.collider != null;
        }

        static bool OverlapXZ((Vector3 min, Vector3 max) a, Vector3 min, Vector3 max) =>
            a.min.x < max.x - 0.01f && a.max.x > min.x + 0.01f && a.min.z < max.z - 0.01f && a.max.z > min.z + 0.01f;

        /// <summary>Bodies slide, slowed by friction while they rest on a collider, fall when nothing is
        /// under them, and land on the top of the collider below; then triggers are told who entered.</summary>
        internal static void Step()
        {
            var all = Colliders();
            var solid = all.Where(c => !c.isTrigger).ToList();
            float dt = Time.deltaTime;
            // Unlike Unity, bodies never turn and never collide sideways. The only contact is
            // landing on a top face, and sliding slows by a fixed 4.9 per second each second.
            var bodies = all.Where(c => !c.isTrigger && c.GetComponent<Rigidbody>() != null).OrderBy(c => c.Bounds().min.y).ToList();
            foreach (var box in bodies)
            {
                var body = box.GetComponent<Rigidbody>();
                var (min, max) = box.Bounds();
                Vector3 v = body.velocity;
                var under = solid.Where(c => c != box).Select(c => c.Bounds()).Where(b => OverlapXZ(b, min, max)).ToList();
                if (under.Any(b => Math.Abs(b.max.y - min.y) < Skin))
                {
                    if (v.y < 0) v.y = 0;
                    float s = (float)Math.Sqrt(v.x * v.x + v.z * v.z);
                    if (s > 0) { float k = Math.Max(0, s - Friction * dt) / s; v.x *= k; v.z *= k; }
                }
                else if (body.useGravity) v.y -= Gravity * dt;
                Vector3 move = v * dt;
                if (move.y < 0)
                {
                    var land = solid.Where(c => c != box).Select(c => c.Bounds())
                        .Where(b => OverlapXZ(b, min + move, max + move) && b.max.y <= min.y + Skin && b.max.y > min.y + move.y).ToList();
                    if (land.Count > 0) { move.y = land.Max(b => b.max.y) - min.y; v.y = 0; }
                }
                body.velocity = v;
                if (move != Vector3.zero) box.transform.position += move;
            }
            foreach (var trigger in all.Where(c => c.isTrigger))
                foreach (var box in bodies.Where(b => b.gameObject != trigger.gameObject))
                {
                    var (a, b) = (trigger.Bounds(), box.Bounds());
                    bool meet = a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y && a.min.z < b.max.z && a.max.z > b.min.z;
                    if (!meet) inside.Remove((trigger, box));
                    else if (inside.Add((trigger, box)))
                    {
                        // Only entry is reported: leaving a trigger clears the pair but sends no
                        // OnTriggerExit, unlike Unity.
                        trigger.gameObject.SendMessage("OnTriggerEnter", box);
                        box.gameObject.SendMessage("OnTriggerEnter", trigger);
                    }
                }
        }
    }

    public class Mesh : Object { public Mesh(string name) { this.name = name; } }

    public class MeshFilter : Component { public Mesh mesh; }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
    }

    /// <summary>Reading material gives the renderer its own copy first, as in Unity; sharedMaterial does not.</summary>
    public class MeshRenderer : Component
    {
        Material shared;
        bool own;
        public Material sharedMaterial => shared;

        public Material material
        {
            get
            {
                if (!own && shared != null) { shared = (Material)Object.Instantiate(shared); shared.name += " (Instance)"; own = true; }
                return shared;
            }
            set { shared = value; own = false; }
        }

        internal override Component CloneFor(GameObject g) { var r = (MeshRenderer)base.CloneFor(g); r.own = false; return r; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Sprite : Object { public Sprite(string name) { this.name = name; } }

    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Plays nothing, unlike Unity.
        /// </summary>
        public void Play() { }
    }

    /// <summary>A real HTTP GET in the background, with a timeout; error is set when it fails.</summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(4) };
        readonly Task<byte[]> task;
        readonly string url;

        public WWW(string url)
        {
            this.url = url.Contains("://") ? url : "http://" + url;
            task = http.GetByteArrayAsync(this.url);
        }

        public bool isDone => task.IsCompleted;
        public string error => !task.IsCompleted ? null : task.IsCompletedSuccessfully ? null : task.Exception?.GetBaseException().Message ?? "timed out";
        /// <summary>
        /// The texture holds no pixels, only the address as its name, where Unity decodes the
        /// downloaded image.
        /// </summary>
        public Texture2D texture => task.IsCompletedSuccessfully ? new Texture2D { name = url } : null;
    }
}
