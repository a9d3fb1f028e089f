// Stand-in for the Unity engine (not the engine itself): the built-in components and assets the
// project touches. Nothing is rendered, simulated or heard; they hold the values the scripts set.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		private Material mMaterial;

		public Material material
		{
			get { if(mMaterial == null) mMaterial = new Material(); return mMaterial; }
			set { mMaterial = value; }
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		// A plain diffuse material: a colour and a main texture.
		public bool HasProperty(string _propertyName)
		{
			return _propertyName == "_Color" || _propertyName == "_MainTex";
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEnergy = 3f;
		public float maxEnergy = 3f;
	}

	public class ParticleRenderer : Renderer {}

	public class ParticleAnimator : Component {}

	public class Flare : Object {}

	public class LensFlare : Behaviour
	{
		public Flare flare;
		public Color color = Color.white;
		public float brightness = 1f;
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		// Nothing is heard here; the object stands for the sound while it exists.
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		private Color[] pixels;

		public Texture2D(int _width, int _height)
		{
			width = _width;
			height = _height;
			pixels = new Color[_width * _height];
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		public void SetPixels(Color[] _colors)
		{
			pixels = (Color[])_colors.Clone();
		}

		// Uploads the pixels to the graphics card in Unity; there is none here.
		public void Apply() {}
	}

	/// <summary>
	/// Reads the project's Resources folder, copied beside the program: PNG files load as
	/// Texture2D (size from the header), WAV files as AudioClip (length from the header).
	/// </summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		private static string root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string _path)
		{
			foreach(string extension in new string[] { ".png", ".wav" })
			{
				string file = Path.Combine(root, _path + extension);
				if(File.Exists(file))
					return LoadFile(file);
			}
			return null;
		}

		public static Object[] LoadAll(string _path, Type _type)
		{
			List<Object> assets = new List<Object>();
			string folder = Path.Combine(root, _path);
			if(Directory.Exists(folder))
			{
				string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
				Array.Sort(files, StringComparer.Ordinal);
				foreach(string file in files)
				{
					Object asset = LoadFile(file);
					if(asset != null && _type.IsInstanceOfType(asset))
						assets.Add(asset);
				}
			}
			return assets.ToArray();
		}

		private static Object LoadFile(string _file)
		{
			Object asset;
			if(loaded.TryGetValue(_file, out asset))
				return asset;
			byte[] data = File.ReadAllBytes(_file);
			if(_file.EndsWith(".png"))
				asset = new Texture2D(BigEndian(data, 16), BigEndian(data, 20));
			else if(_file.EndsWith(".wav"))
				asset = new AudioClip { length = WavLength(data) };
			else
				return null;
			asset.name = Path.GetFileNameWithoutExtension(_file);
			loaded[_file] = asset;
			return asset;
		}

		private static int BigEndian(byte[] _data, int _offset)
		{
			return (_data[_offset] << 24) | (_data[_offset + 1] << 16) | (_data[_offset + 2] << 8) | _data[_offset + 3];
		}

		// Walks the RIFF chunks: the byte rate is in "fmt ", the sample bytes in "data".
		private static float WavLength(byte[] _data)
		{
			int byteRate = 0;
			int dataSize = 0;
			for(int offset = 12; offset + 8 <= _data.Length; )
			{
				string id = System.Text.Encoding.ASCII.GetString(_data, offset, 4);
				int size = BitConverter.ToInt32(_data, offset + 4);
				if(id == "fmt ")
					byteRate = BitConverter.ToInt32(_data, offset + 16);
				else if(id == "data")
					dataSize = size;
				offset += 8 + size + (size & 1);
			}
			return byteRate > 0 ? (float)dataSize / byteRate : 0f;
		}
	}
}
