// Stands in for the engine's Camera: orthographic and perspective projection between world and screen (screen size
// from Screen.width/height), main camera by the MainCamera tag, culling mask and depth. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);

		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect { get { Rect p = pixelRect; return p.height > 0 ? p.width / p.height : 1; } }

		// The enabled cameras of active objects, lowest depth first.
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (GameObject go in Engine.AllGameObjects)
					if (Physics.Live(go))
						foreach (Component c in go.GetComponents(typeof(Camera)))
							if (((Camera)c).enabled) list.Add((Camera)c);
				list.Sort((a, b) => a.depth.CompareTo(b.depth));
				return list.ToArray();
			}
		}

		// The point in the camera's own axes: x right, y up, z along the view.
		Vector3 ToLocal(Vector3 world)
		{
			return Quaternion.Inverse(transform.rotation) * (world - transform.position);
		}

		// Half the view's height and width at distance z.
		float HalfHeight(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = ToLocal(position);
			float h = HalfHeight(l.z), w = h * aspect;
			Rect p = pixelRect;
			return new Vector3(p.x + (l.x / w * 0.5f + 0.5f) * p.width, p.y + (l.y / h * 0.5f + 0.5f) * p.height, l.z);
		}

		// position.z is the distance from the camera along its view.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect p = pixelRect;
			float h = HalfHeight(position.z), w = h * aspect;
			Vector3 l = new Vector3(((position.x - p.x) / p.width * 2 - 1) * w, ((position.y - p.y) / p.height * 2 - 1) * h, position.z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.rotation * Vector3.forward : origin - transform.position);
		}

		// Whether a box of these bounds is in this camera's view volume.
		internal bool Sees(Bounds b)
		{
			Vector3 l = ToLocal(b.center);
			float r = b.extents.magnitude;
			if (l.z + r < nearClipPlane || l.z - r > farClipPlane) return false;
			if (orthographic) return Math.Abs(l.x) <= orthographicSize * aspect + r && Math.Abs(l.y) <= orthographicSize + r;
			float th = HalfHeight(1), tw = th * aspect;
			return Math.Abs(l.x) - l.z * tw <= r * Mathf.Sqrt(1 + tw * tw) && Math.Abs(l.y) - l.z * th <= r * Mathf.Sqrt(1 + th * th);
		}
	}
}
