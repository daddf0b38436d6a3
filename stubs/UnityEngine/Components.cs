// Stand-in for the Unity engine's physics, audio and rendering components, kept as plain data:
// no physics simulation beyond a body moving by its velocity, no sound and no rendering.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public float mass = 1;
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>An axis-aligned box around the object's position.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center, size = new Vector3(1, 1, 1);
	}

	public struct WheelFrictionCurve
	{
		public float extremumSlip;
	}

	public struct WheelHit
	{
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, radius = 0.5f;
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { extremumSlip = 0.2f };

		Rigidbody body {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					if (t.GetComponent<Rigidbody>() is Rigidbody r) { return r; }
				}
				return null;
			}
		}

		/// <summary>Turns a minute of a wheel rolling at its body's forward speed.</summary>
		public float rpm => body is Rigidbody r ? Vector3.Dot(r.velocity, r.transform.forward) / (2 * Mathf.PI * radius) * 60 : 0;

		public void GetWorldPose(out Vector3 pos, out Quaternion quat) {
			pos = transform.position;
			quat = transform.rotation;
		}

		/// <summary>The highest solid box under the wheel, other than its own vehicle's.</summary>
		public bool GetGroundHit(out WheelHit hit) {
			Vector3 p = transform.position;
			Transform own = transform.root;
			hit = new WheelHit {
				collider = Object.FindObjectsOfType<BoxCollider>()
					.Where(b => !b.isTrigger && b.transform.root != own)
					.Select(b => (box: b, c: b.transform.position + b.center))
					.Where(x => Mathf.Abs(p.x - x.c.x) <= x.box.size.x / 2 && Mathf.Abs(p.z - x.c.z) <= x.box.size.z / 2
						&& x.c.y + x.box.size.y / 2 <= p.y + radius)
					.OrderByDescending(x => x.c.y + x.box.size.y / 2).Select(x => x.box).FirstOrDefault()
			};
			return hit.collider != null;
		}
	}

	/// <summary>A collision that the host reports to a script through SendMessage.</summary>
	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		public bool mute, loop;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void PlayOneShot(AudioClip clip) {}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Light : Behaviour {}

	public class Texture : Object {}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string name, Texture value) => textures[name] = value;
		public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Mesh : Object
	{
		Vector3[] _vertices = new Vector3[0];
		public Vector3[] vertices { get => (Vector3[]) _vertices.Clone(); set => _vertices = (Vector3[]) value.Clone(); }
		public void RecalculateNormals() {}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public enum WrapMode { Once }

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		string playing;
		public bool Play(string animation) {
			playing = animation;
			return true;
		}
		public bool IsPlaying(string name) => playing == name;
	}

	public class Canvas : Behaviour {}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

		/// <summary>Pixels from the bottom left, and the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float scale = Screen.height / 2 / (float) System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) / System.Math.Abs(d.z == 0 ? 1 : d.z);
			return new Vector3(Screen.width / 2 + d.x * scale, Screen.height / 2 + d.y * scale, d.z);
		}
	}
}
