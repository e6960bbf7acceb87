// Stand-in for the Unity engine (the host, not rebuilt): vectors, the camera's screen rays, box
// colliders and the ray test, time and device input. Called members only, plus the input that the
// example feeds for one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public class Collider : Component {}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Camera : Component {
		// A screen point is a world x, y of the HUD plane; the ray leaves the camera along +z.
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
		}
	}

	public static class Physics {
		// The nearest box on an active object that the ray crosses. Rays here run along +z, the only
		// kind that ScreenPointToRay makes.
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject g in GameObject.all) {
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (box == null || !g.activeInHierarchy) continue;
				Vector3 c = g.transform.position, o = ray.origin, half = new Vector3(box.size.x / 2, box.size.y / 2, box.size.z / 2);
				if (Math.Abs(o.x - c.x) > half.x || Math.Abs(o.y - c.y) > half.y || c.z + half.z < o.z || c.z - half.z >= nearest) continue;
				nearest = c.z - half.z;
				hit.collider = box;
			}
			return hit.collider != null;
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Vector3 mousePosition;
		// Fed by the example before a frame and cleared after it.
		public static readonly List<Touch> touches = new List<Touch>();
		public static bool mouseDown, mouseUp;

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		internal static void Clear() {
			touches.Clear();
			mouseDown = mouseUp = false;
		}
	}
}
