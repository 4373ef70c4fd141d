// Stand-in for the Unity engine: box colliders, ray and line casts, trigger messages, the camera's
// projection, and WWW as a plain HTTP GET that reaches this machine only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool ContainsStrictly(Vector3 p) =>
            p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
        /// <summary>Strict overlap: boxes that only share a face do not touch.</summary>
        public bool Overlaps(Bounds o)
        {
            // Unity's Bounds.Intersects counts boxes that merely touch as intersecting. Here the
            // boxes must overlap by more than 0.001 on every axis.
            const float e = 1e-3f;
            return min.x < o.max.x - e && o.min.x < max.x - e && min.y < o.max.y - e && o.min.y < max.y - e && min.z < o.max.z - e && o.min.z < max.z - e;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public class Collider : Component
    {
        public bool isTrigger, enabled = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one, center;
        /// <summary>The world box that holds the turned and scaled collider.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
                for (int i = 0; i < 8; i++)
                {
                    var corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                    var p = transform.TransformPoint(corner);
                    lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
                    hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
                }
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Live() => Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();

        /// <summary>The nearest box along the ray, triggers included; boxes that hold the origin are left out.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask = -1)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (var c in Live())
            {
                // The default mask of -1 also takes in the Ignore Raycast layer, which Unity's
                // default raycast mask leaves out.
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                // The ray is tested against the axis-aligned world box around a turned collider. A
                // turned box is therefore hit in its empty corners, where Unity, which tests the
                // turned box itself, would miss.
                var b = c.bounds;
                if (b.ContainsStrictly(origin)) continue;
                if (Enter(origin, d, b, out float t) && t < distance && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = c, distance = t, point = origin + d * t };
                }
            }
            return hitInfo.collider != null;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) => Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) => Raycast(start, end - start, out hitInfo, (end - start).magnitude);

        static bool Enter(Vector3 o, Vector3 d, Bounds b, out float t)
        {
            float tmin = 0, tmax = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            t = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f) { if (os[i] < lo[i] || os[i] > hi[i]) return false; continue; }
                float a = (lo[i] - os[i]) / ds[i], z = (hi[i] - os[i]) / ds[i];
                if (a > z) (a, z) = (z, a);
                tmin = Math.Max(tmin, a);
                tmax = Math.Min(tmax, z);
                if (tmin > tmax) return false;
            }
            t = tmin;
            return true;
        }

        /// <summary>One fixed step: each trigger box that overlaps another box gets OnTriggerEnter once, then OnTriggerStay.</summary>
        internal static void Step()
        {
            var all = Live().Select(c => (collider: c, box: c.bounds)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var trigger in all.Where(c => c.collider.isTrigger))
                foreach (var other in all)
                    if (other.collider.gameObject != trigger.collider.gameObject && trigger.box.Overlaps(other.box)) now.Add((trigger.collider, other.collider));
            var before = touching;
            touching = now;
            foreach (var (trigger, other) in now.ToList())
            {
                if (!trigger || !other) continue;
                // Messages go only to scripts on the trigger's object, and no OnTriggerExit is
                // ever sent. Unity also tells the other collider's object, sends OnTriggerExit
                // when contact ends, and needs a Rigidbody on one of the pair.
                string message = before.Contains((trigger, other)) ? "OnTriggerStay" : "OnTriggerEnter";
                foreach (var s in trigger.gameObject.components.OfType<MonoBehaviour>().Where(s => s.enabled && s.awoken && !s.destroyed).ToList())
                    Engine.Call(s, message, other);
            }
        }
    }

    /// <summary>A perspective camera: y on the screen counts from the bottom, as in Unity.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float TanHalf => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        float Aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 position)
        {
            var local = new Vector3((position.x / Screen.width * 2 - 1) * TanHalf * Aspect, (position.y / Screen.height * 2 - 1) * TanHalf, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (Math.Abs(local.z) < 1e-6f) return new Vector3(0, 0, 0);
            return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (local.y / (local.z * TanHalf) + 1) / 2 * Screen.height, local.z);
        }
    }

    /// <summary>
    /// A real HTTP GET. AddressMap (filled from WWW_ADDRESS_MAP, "from=to;from=to") maps a service's
    /// address to a loopback one; a request that does not end on this machine fails at once.
    /// </summary>
    public class WWW
    {
        public static readonly Dictionary<string, string> AddressMap = (Environment.GetEnvironmentVariable("WWW_ADDRESS_MAP") ?? "")
            .Split(';', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<(string text, string error)> request;

        public WWW(string url)
        {
            var from = AddressMap.Keys.Where(url.StartsWith).OrderByDescending(k => k.Length).FirstOrDefault();
            string target = from == null ? url : AddressMap[from] + url.Substring(from.Length);
            bool local = Uri.TryCreate(target, UriKind.Absolute, out var uri) && uri.IsLoopback;
            request = local ? Get(target) : Task.FromResult(("", "Couldn't resolve host: " + (uri?.Host ?? url) + " is not on this machine"));
        }

        static async Task<(string, string)> Get(string url)
        {
            try
            {
                using var response = await client.GetAsync(url);
                string body = await response.Content.ReadAsStringAsync();
                return response.IsSuccessStatusCode ? (body, null) : (body, ((int)response.StatusCode) + " " + response.ReasonPhrase);
            }
            catch (Exception e) { return ("", e.Message); }
        }

        /// <summary>Done from the frame after the request: the stand-in waits for the answer there.</summary>
        public bool isDone => request.Wait(TimeSpan.FromSeconds(15));
        /// <summary>
        /// Reading text or error waits up to 15 s for the request to end. Unity's WWW never blocks
        /// here: it returns an empty string until the download is done.
        /// </summary>
        public string text => isDone ? request.Result.text : "";
        public string error => isDone ? request.Result.error : null;
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
    }
}
