// Stand-in for the Unity engine: animation, particles, lights, cameras, sound, materials,
// textures and drawing. Nothing is rendered or heard; each holds what is set and what it
// computes from it (a clip's real length, a picture's real size, what still sounds).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;

		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = GetTrigger(name) + 1; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		/// <summary>Host's part: how many times the trigger was set.</summary>
		public int GetTrigger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public enum AudioType { WAV, OGGVORBIS }

	public enum AudioReverbPreset { Off, Generic, Room, Livingroom, Hallway, Forest, City, Plain, Underwater }

	public class AudioReverbFilter : Behaviour
	{
		public AudioReverbPreset reverbPreset;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}

		internal static AudioClip Read(string path, AudioType type)
		{
			TimeSpan length;
			if (type == AudioType.WAV)
				using (var reader = new NAudio.Wave.WaveFileReader(path)) length = reader.TotalTime;
			else
				using (var reader = new NVorbis.VorbisReader(path)) length = reader.TotalTime;
			return new AudioClip { name = Path.GetFileNameWithoutExtension(path), length = (float)length.TotalSeconds };
		}
	}

	/// <summary>Sounds for as long as its clip or any one-shot lasts; OneShots lists what was fired.</summary>
	public class AudioSource : Behaviour
	{
		readonly List<float> shotEnds = new List<float>();
		float started, held = -1;
		bool playing;

		public AudioClip clip;
		public float pitch = 1f, volume = 1f;
		public readonly List<AudioClip> OneShots = new List<AudioClip>();

		/// <summary>Where the clip is: kept while paused, 0 once stopped or finished.</summary>
		public float time { get { return held >= 0 ? held : isPlaying && playing ? Time.time - started : 0; } }
		public bool isPlaying { get { return playing && clip != null && Time.time - started < clip.length || shotEnds.Any(e => e > Time.time); } }

		/// <summary>Starts the clip, or carries on where Pause left it.</summary>
		public void Play() { playing = true; started = Time.time - Math.Max(held, 0); held = -1; }
		public void Pause() { if (playing) held = time; playing = false; }
		public void Stop() { playing = false; held = -1; shotEnds.Clear(); }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			OneShots.Add(clip);
			if (clip != null) shotEnds.Add(Time.time + clip.length);
		}
	}

	public class WWW
	{
		readonly string url;
		public WWW(string url) { this.url = url; }

		/// <summary>Reads a file:// URL; anything else fails to load and gives an empty clip.</summary>
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
		{
			return url.StartsWith("file://") ? AudioClip.Read(new Uri(url).LocalPath, audioType) : new AudioClip();
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		/// <summary>A shader the host included in the build, null otherwise.</summary>
		public static Shader Find(string name) { Shader s; return Host.shaders.TryGetValue(name, out s) ? s : null; }

		public static int PropertyToID(string name)
		{
			int id;
			if (!ids.TryGetValue(name, out id)) ids[name] = id = ids.Count + 1;
			return id;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties;
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; properties = new Dictionary<string, object>(); }
		public Material(Material source) { shader = source.shader; name = source.name; properties = new Dictionary<string, object>(source.properties); }

		T Get<T>(string name) { object v; return properties.TryGetValue(name, out v) ? (T)v : default(T); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public void SetFloat(int nameID, float value) { properties["#" + nameID] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public float GetFloat(int nameID) { return Get<float>("#" + nameID); }
		public void SetInt(string name, int value) { properties[name] = value; }
		public int GetInt(string name) { return Get<int>(name); }
		public void SetVector(string name, Vector3 value) { properties[name] = value; }
		public Vector3 GetVector(string name) { return Get<Vector3>(name); }
		public void SetColor(string name, Color value) { properties[name] = value; }
		public Color GetColor(string name) { return Get<Color>(name); }
		public void SetTexture(string name, Texture value) { properties[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name); }
	}

	/// <summary>material is the renderer's own copy of sharedMaterial, made on first read.</summary>
	public class Renderer : Component
	{
		Material own;
		public Material sharedMaterial;

		public Material material
		{
			get { return own ?? (own = sharedMaterial == null ? new Material((Shader)null) : new Material(sharedMaterial)); }
			set { own = sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Decodes the picture and takes its real size; bytes it can't decode leave it as it was.</summary>
		public bool LoadImage(byte[] data)
		{
			try
			{
				using (var image = new System.Drawing.Bitmap(new MemoryStream(data)))
				{
					width = image.Width;
					height = image.Height;
				}
			}
			catch (ArgumentException)
			{
				return false;
			}
			return true;
		}
	}

	public class RenderTexture : Texture { }

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public static class Graphics
	{
		/// <summary>Host's part: the material of this frame's last blit.</summary>
		public static Material LastBlit { get; internal set; }

		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { LastBlit = mat; }
	}

	public static class GUI
	{
		/// <summary>Host's part: the labels drawn this frame.</summary>
		public static readonly List<string> Labels = new List<string>();

		public static void Label(Rect position, string text) { Labels.Add(text); }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object { }
}

namespace UnityEngine.PostProcessing
{
	public static class GraphicsUtils
	{
		public static void Destroy(Object obj) { Object.Destroy(obj); }
	}
}
