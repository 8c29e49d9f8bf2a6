// Stand-in for the Unity 4 engine (UnityEngine): Animation clips that play by name for their length,
// with layers, cross-fades (here: at once) and a queue, and AudioSource, which plays a clip for its
// length. Nothing is posed or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum WrapMode { Once = 1, Loop = 2 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationClip : Object {
		public float length;
		public WrapMode wrapMode = WrapMode.Once;
	}

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public int layer;
		public WrapMode wrapMode;
		internal bool playing;
		internal float time;
	}

	public class Animation : Behaviour {
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly List<string> queue = new List<string>();

		/// <summary>The host adds the clips the editor would hold.</summary>
		public void AddClip(AnimationClip clip, string newName) {
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
		}

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }

		/// <summary>Starts the clip and stops the others of its layer.</summary>
		public bool Play(string animation) {
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState s in states.Where(s => s.layer == state.layer)) s.playing = false;
			state.playing = true;
			state.time = 0f;
			return true;
		}

		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void CrossFadeQueued(string animation, float fadeLength) { CrossFadeQueued(animation, fadeLength, QueueMode.CompleteOthers); }

		public void CrossFadeQueued(string animation, float fadeLength, QueueMode queue) {
			if (queue == QueueMode.PlayNow) Play(animation);
			else this.queue.Add(animation);
		}

		internal void Advance(float deltaTime) {
			foreach (AnimationState s in states.Where(s => s.playing)) {
				s.time += deltaTime;
				if (s.wrapMode == WrapMode.Once && s.time >= s.clip.length) s.playing = false;
			}
			if (queue.Count > 0 && !states.Any(s => s.playing)) {
				Play(queue[0]);
				queue.RemoveAt(0);
			}
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float remaining;

		public bool isPlaying { get { return remaining > 0f; } }
		public void Play() { if (clip != null) remaining = clip.length; }
		public void Stop() { remaining = 0f; }
		public void PlayOneShot(AudioClip clip) { if (clip != null) remaining = clip.length; }

		internal void Advance(float deltaTime) { remaining -= deltaTime; }
	}
}
