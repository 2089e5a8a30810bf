// Stand-in for the Unity components the game touches: ParticleSystem, Renderer, Material,
// BoxCollider, Camera and AudioSource. Nothing is drawn or heard; each keeps the state it is given.
namespace UnityEngine
{
	/// <summary>A particle system always comes with its renderer.</summary>
	[RequireComponent(typeof(Renderer))]
	public sealed class ParticleSystem : Component
	{
		bool playing;

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}

		public bool isStopped
		{
			get { return !playing; }
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Material : Object
	{
	}

	/// <summary>What a tap needs to hit: a disabled or removed collider takes no taps.</summary>
	public sealed class BoxCollider : Component
	{
		[SerializeField]
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set { enabledValue = value; }
		}
	}

	/// <summary>Looks at the centre of a 480x800 screen, one world unit to a pixel.</summary>
	public sealed class Camera : Behaviour
	{
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(position.x - eye.x + 240f, position.y - eye.y + 400f, position.z - eye.z);
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
