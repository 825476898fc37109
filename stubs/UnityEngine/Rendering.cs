// Stands in for the engine's rendering types: Renderer, MeshRenderer, SkinnedMeshRenderer, Material, Texture,
// Texture2D, Mesh, MeshFilter, TextMesh. State only, nothing is drawn; a renderer is visible while an enabled camera
// that draws its layer has its box (a unit mesh scaled by the transform) in view, and hears OnBecameVisible/Invisible.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material own; // the copy made for this renderer by .material

		static HashSet<Renderer> seen = new HashSet<Renderer>();

		// This renderer's own material: the shared one copied on first use, as the engine does.
		public Material material
		{
			get
			{
				if (sharedMaterial != null && (own == null || own != sharedMaterial || own.owner != this))
					own = sharedMaterial = new Material(sharedMaterial) { owner = this };
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}

		public bool isVisible { get { return seen.Contains(this); } }

		internal Bounds box { get { return new Bounds(transform.position, transform.lossyScale); } }

		internal static void UpdateVisibility()
		{
			Camera[] cams = Camera.allCameras;
			HashSet<Renderer> now = new HashSet<Renderer>();
			foreach (GameObject go in Engine.AllGameObjects)
			{
				if (!Physics.Live(go)) continue;
				foreach (Component c in go.GetComponents(typeof(Renderer)))
				{
					Renderer r = (Renderer)c;
					if (r.enabled)
						foreach (Camera cam in cams)
							if ((cam.cullingMask & (1 << go.layer)) != 0 && cam.Sees(r.box)) { now.Add(r); break; }
				}
			}
			HashSet<Renderer> before = seen;
			seen = now;
			foreach (Renderer r in now)
				if (!before.Contains(r)) Physics.SendToBehaviours(r.gameObject, "OnBecameVisible", null);
			foreach (Renderer r in before)
				if (!now.Contains(r) && r) Physics.SendToBehaviours(r.gameObject, "OnBecameInvisible", null);
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Material : Object
	{
		internal Renderer owner;
		public int renderQueue = 2000;
		readonly Dictionary<string, object> props = new Dictionary<string, object>();

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			renderQueue = source.renderQueue;
			props = new Dictionary<string, object>(source.props);
		}

		public Color color { set { SetColor("_Color", value); } }
		public Texture mainTexture { set { SetTexture("_MainTex", value); } }

		public void SetColor(string name, Color value) { props[name] = value; }
		public void SetTexture(string name, Texture value) { props[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetFloat(string name, float value) { props[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { props[name + "/offset"] = value; }
		public Vector2 GetTextureOffset(string name) { return Get(name + "/offset", Vector2.zero); }
		public void SetTextureScale(string name, Vector2 value) { props[name + "/scale"] = value; }

		T Get<T>(string name, T unset)
		{
			object v;
			return props.TryGetValue(name, out v) ? (T)v : unset;
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Mesh : Object
	{
		internal MeshFilter owner;
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int vertexCount { get { return vertices.Length; } }

		public Mesh() { }
		internal Mesh(Mesh source)
		{
			name = source.name;
			vertices = (Vector3[])source.vertices.Clone();
			uv = (Vector2[])source.uv.Clone();
			colors = (Color[])source.colors.Clone();
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		Mesh own;

		// This filter's own mesh: the shared one copied on first use, as the engine does.
		public Mesh mesh
		{
			get
			{
				if (own == null || own != sharedMesh || own.owner != this)
					own = sharedMesh = sharedMesh != null ? new Mesh(sharedMesh) { owner = this } : new Mesh { owner = this };
				return sharedMesh;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
