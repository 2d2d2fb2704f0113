/*
 * Stand-in for the engine's built-in components and assets. Rendering and physics are not rebuilt:
 * these hold their values. Rigidbody keeps velocity (World moves the object by it each frame);
 * there is no collision detection (host's `hit` delivers a contact). AudioSource prints each clip
 * it plays. Mesh.CombineMeshes joins vertices moved by their matrices.
 */
using System;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public bool useGravity = true;

		// Mass 1, the engine's default force mode: the velocity gains force / mass x the frame's time.
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (distance > 0f && distance <= explosionRadius) velocity += away * (explosionForce / distance);
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider { }

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }

		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0], m_normals = new Vector3[0];

		public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])m_normals.Clone(); } set { m_normals = (Vector3[])value.Clone(); } }

		public void CombineMeshes(CombineInstance[] combine)
		{
			m_vertices = combine.SelectMany(c => c.mesh.m_vertices.Select(v => c.transform.MultiplyPoint3x4(v))).ToArray();
			m_normals = combine.SelectMany(c => c.mesh.m_normals).ToArray();
		}

		public void RecalculateBounds() { }
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Renderer : Component
	{
		public Material material;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
	}

	public class ParticleSystem : Component { }

	public class Animator : Behaviour
	{
		public string lastTrigger;

		public void SetTrigger(string name) { lastTrigger = name; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;

		public void Play() { Debug.Log("[audio] " + clip?.name + " volume " + volume); }

		public void PlayOneShot(AudioClip oneShot) { Debug.Log("[audio] " + oneShot?.name + " volume " + volume); }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
