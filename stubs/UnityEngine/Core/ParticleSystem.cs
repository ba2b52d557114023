// Stand-in for UnityEngine.ParticleSystem: play state and the colour settings the game sets; no particles are simulated.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public struct MinMaxGradient
		{
			public Gradient gradient;
			public Color color;

			public MinMaxGradient(Gradient gradient)
			{
				this.gradient = gradient;
				color = Color.white;
			}

			public MinMaxGradient(Color color)
			{
				gradient = null;
				this.color = color;
			}
		}

		public struct ColorOverLifetimeModule
		{
			readonly ParticleSystem system;

			internal ColorOverLifetimeModule(ParticleSystem system)
			{
				this.system = system;
			}

			public MinMaxGradient color
			{
				get { return system.colorOverLifetimeColor; }
				set { system.colorOverLifetimeColor = value; }
			}
		}

		public Color startColor = Color.white;
		/// <summary>
		/// Nothing advances time while playing, unlike Unity, where it grows each frame; only
		/// Simulate changes it here.
		/// </summary>
		public float time;
		bool playing;
		MinMaxGradient colorOverLifetimeColor = new MinMaxGradient(Color.white);

		public bool isPlaying
		{
			get { return playing; }
		}

		public ColorOverLifetimeModule colorOverLifetime
		{
			get { return new ColorOverLifetimeModule(this); }
		}

		public void Play(bool withChildren)
		{
			ForEach(withChildren, p => p.playing = true);
		}

		public void Stop(bool withChildren)
		{
			ForEach(withChildren, p => p.playing = false);
		}

		public void Simulate(float t, bool withChildren, bool restart)
		{
			ForEach(withChildren, p =>
			{
				p.time = restart ? t : p.time + t;
				p.playing = false;
			});
		}

		void ForEach(bool withChildren, System.Action<ParticleSystem> action)
		{
			if (withChildren)
			{
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
					action(p);
			}
			else
				action(this);
		}
	}
}
