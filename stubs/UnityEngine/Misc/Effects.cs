// Stand-in for UnityEngine's Light, ParticleSystem and AudioListener: state only, no light, particles or sound.
namespace UnityEngine {
	public class Light : Behaviour {
		public Color color { get; set; } = Color.white;
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		// Seconds played or simulated since the last Stop (for tests).
		public float time { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; time = 0f; }
		// Like Unity: jumps t seconds ahead and leaves the system paused.
		public void Simulate(float t) { time += t; isPlaying = false; }

		protected internal override void EngineUpdate() {
			if (isPlaying) time += Time.deltaTime;
		}
	}

	public class AudioListener : Behaviour {
	}
}
