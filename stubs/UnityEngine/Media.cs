// Stand-in for the game engine (UnityEngine): particle systems, sounds, renderers, materials and
// textures. Nothing is drawn or heard; each keeps whether it plays and what it shows.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public float duration = 1;
		public bool isPlaying { get; private set; }
		float startTime;

		public void Play() { Play(true); }
		public void Play(bool withChildren) { isPlaying = true; startTime = Time.time; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { isPlaying = false; }

		/// <summary>A system that does not loop dies duration seconds after it starts.</summary>
		public bool IsAlive(bool withChildren) { return isPlaying && (loop || Time.time - startTime < duration); }
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public float pitch = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Renderer : Component
	{
		public Material material;
		public string sortingLayerName = "Default";
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}
}
