// Stand-in for the Unity engine (not the engine itself): the value types, the camera's
// projection and ray casts against box colliders, as far as the project calls them.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float _x, float _y) { x = _x; y = _y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }

		public static Vector2 operator -(Vector2 _a, Vector2 _b) { return new Vector2(_a.x - _b.x, _a.y - _b.y); }
		/// <summary>
		/// Exact comparison here, while Unity's Vector2 == counts vectors within a small epsilon of
		/// each other as equal.
		/// </summary>
		public static bool operator ==(Vector2 _a, Vector2 _b) { return _a.x == _b.x && _a.y == _b.y; }
		public static bool operator !=(Vector2 _a, Vector2 _b) { return !(_a == _b); }
		public static implicit operator Vector2(Vector3 _v) { return new Vector2(_v.x, _v.y); }
		public static implicit operator Vector3(Vector2 _v) { return new Vector3(_v.x, _v.y, 0); }

		public override bool Equals(object _other) { return _other is Vector2 && this == (Vector2)_other; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ")"; }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		public static Vector3 operator *(Vector3 _a, float _d) { return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }

		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float _x, float _y, float _width, float _height) { x = _x; y = _y; width = _width; height = _height; }

		public bool Contains(Vector2 _point)
		{
			return _point.x >= x && _point.x < x + width && _point.y >= y && _point.y < y + height;
		}

		public override string ToString() { return "(" + x.ToString("0.#") + ", " + y.ToString("0.#") + ", " + width.ToString("0.#") + ", " + height.ToString("0.#") + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
		public Color(float _r, float _g, float _b) : this(_r, _g, _b, 1) {}

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
		public static Color magenta { get { return new Color(1, 0, 1); } }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static float Range(float _min, float _max)
		{
			// NextDouble never returns 1, so _max itself never comes back, while Unity's float
			// Range can return its maximum.
			return _min + (float)random.NextDouble() * (_max - _min);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 _origin, Vector3 _direction) { origin = _origin; direction = _direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	/// <summary>
	/// A perspective camera at its transform's position looking along +z, with no rotation.
	/// Screen points are in pixels from the bottom left; their z is the distance from the camera.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		/// <summary>
		/// Takes the first enabled camera found and checks no MainCamera tag, which Unity's
		/// Camera.main requires.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach(Object camera in EngineHost.FindObjects(typeof(Camera)))
				{
					if(((Camera)camera).enabled)
						return (Camera)camera;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public Vector3 ViewportToWorldPoint(Vector3 _position)
		{
			float halfHeight = _position.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return transform.position + new Vector3((_position.x * 2 - 1) * halfWidth, (_position.y * 2 - 1) * halfHeight, _position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 _position)
		{
			return ViewportToWorldPoint(new Vector3(_position.x / Screen.width, _position.y / Screen.height, _position.z));
		}

		public Ray ScreenPointToRay(Vector3 _position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(_position.x, _position.y, nearClipPlane));
			// The direction is not normalized, unlike Unity's rays: its z is 1, so Raycast's enter
			// is a depth along z rather than a distance.
			return new Ray(near, (near - transform.position) * (1f / nearClipPlane));
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the nearest enabled BoxCollider, taken as an axis-aligned box of its size around
		/// its transform's position.
		/// </summary>
		public static bool Raycast(Ray _ray, out RaycastHit _hit)
		{
			_hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach(Object found in EngineHost.FindObjects(typeof(BoxCollider)))
			{
				BoxCollider box = (BoxCollider)found;
				if(!box.enabled)
					continue;
				Vector3 min = box.transform.position - box.size * 0.5f;
				Vector3 max = box.transform.position + box.size * 0.5f;
				// With enter starting at 0, a box that holds the ray's origin is hit at the
				// origin, whereas Unity does not report colliders a ray starts inside.
				float enter = 0f;
				float exit = float.MaxValue;
				if(Slab(_ray.origin.x, _ray.direction.x, min.x, max.x, ref enter, ref exit)
				   && Slab(_ray.origin.y, _ray.direction.y, min.y, max.y, ref enter, ref exit)
				   && Slab(_ray.origin.z, _ray.direction.z, min.z, max.z, ref enter, ref exit)
				   && enter < nearest)
				{
					nearest = enter;
					_hit.point = _ray.origin + _ray.direction * enter;
				}
			}
			return nearest != float.MaxValue;
		}

		private static bool Slab(float _origin, float _direction, float _min, float _max, ref float _enter, ref float _exit)
		{
			if(_direction == 0)
				return _origin >= _min && _origin <= _max;
			float t1 = (_min - _origin) / _direction;
			float t2 = (_max - _origin) / _direction;
			_enter = Math.Max(_enter, Math.Min(t1, t2));
			_exit = Math.Min(_exit, Math.Max(t1, t2));
			return _enter <= _exit;
		}
	}
}
