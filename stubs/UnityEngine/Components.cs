// Stand-in for the Unity engine's leaf components and assets: renderers, materials, sprites, textures, audio,
// Animator, ParticleSystem, Handheld, SystemInfo. Plain and headless: they keep the state the scripts set;
// nothing is drawn, animated or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Material does not name any property its colors can have. A color that was never set reads as
	/// default (all zero) in this stub.
	/// </summary>
	public class Material : Object
	{
		[NonSerialized] readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color value) => colors[name] = value;
		public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : default;
	}

	/// <summary>
	/// Here material is a plain field, shared by whoever reads it. In Unity, reading
	/// Renderer.material gives this renderer its own copy of the shared material.
	/// </summary>
	public class Renderer : Component { public Material material = new Material(); }
	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public class Sprite : Object { public Texture2D texture; public Rect rect, textureRect; }

	public class Texture2D : Object
	{
		Color[] pixels = new Color[0];
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}
		public void SetPixels(Color[] colors) => colors.CopyTo(pixels, 0);
		/// <summary>
		/// Apply does nothing here; in Unity it uploads the set pixels to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		[NonSerialized] bool playing;
		public void Play() => playing = true;
		// A clip here holds no samples, so a one-shot ends at once; a looping one plays on.
		public bool isPlaying => playing && loop;
	}

	public class AudioListener : Behaviour { public static float volume = 1f; }

	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var b) && b;
	}

	public class ParticleSystem : Component
	{
		MinMaxGradient startColor = new MinMaxGradient(Color.white);
		Texture2D shapeTexture;
		List<Sprite> sprites = new List<Sprite>();
		[field: NonSerialized] public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;

		public MainModule main => new MainModule { ps = this };
		public ShapeModule shape => new ShapeModule { ps = this };
		public TextureSheetAnimationModule textureSheetAnimation => new TextureSheetAnimationModule { ps = this };

		public struct MainModule
		{
			internal ParticleSystem ps;
			public MinMaxGradient startColor { get => ps.startColor; set => ps.startColor = value; }
		}
		public struct ShapeModule
		{
			internal ParticleSystem ps;
			public Texture2D texture { get => ps.shapeTexture; set => ps.shapeTexture = value; }
		}
		public struct TextureSheetAnimationModule
		{
			internal ParticleSystem ps;
			public void SetSprite(int index, Sprite sprite) { while (ps.sprites.Count <= index) ps.sprites.Add(null); ps.sprites[index] = sprite; }
			public Sprite GetSprite(int index) => ps.sprites[index];
		}
		public struct MinMaxGradient
		{
			public Color color;
			public MinMaxGradient(Color color) { this.color = color; }
		}
	}

	/// <summary>
	/// Only logs a line; Unity vibrates the device.
	/// </summary>
	public static class Handheld { public static void Vibrate() => Debug.Log("Handheld.Vibrate"); }

	public static class SystemInfo
	{
		public static string deviceName => Environment.MachineName;
		/// <summary>
		/// Gives the host's OS description, where Unity gives the device's model.
		/// </summary>
		public static string deviceModel => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
		public static string deviceUniqueIdentifier => Environment.GetEnvironmentVariable("DEVICE_ID") ?? Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
	}
}
