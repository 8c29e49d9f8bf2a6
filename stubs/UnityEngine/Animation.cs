// Stand-in for the Unity 4 engine (UnityEngine): Animation clips that play by name for their length,
// with layers, cross-fades (the clips faded out play on until the fade has passed) and a queue whose
// waiting clips all start once no other clip plays, and AudioSource, which plays a clip for its
// length. Nothing is posed or heard.
using System;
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
		internal float fadeLeft = Mathf.Infinity;
	}

	public class Animation : Behaviour {
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly List<(string, float)> queue = new List<(string, float)>();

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
			CrossFade(animation, 0f);
			return true;
		}

		/// <summary>Starts the clip; the others of its layer fade out and stop once fadeLength has passed.</summary>
		public void CrossFade(string animation, float fadeLength) {
			AnimationState state = this[animation];
			if (state == null) return;
			foreach (AnimationState s in states.Where(s => s.playing && s.layer == state.layer && s != state))
				s.fadeLeft = Math.Min(s.fadeLeft, fadeLength);
			state.playing = true;
			state.time = 0f;
			state.fadeLeft = Mathf.Infinity;
		}

		public void CrossFadeQueued(string animation, float fadeLength) { CrossFadeQueued(animation, fadeLength, QueueMode.CompleteOthers); }

		public void CrossFadeQueued(string animation, float fadeLength, QueueMode queue) {
			if (queue == QueueMode.PlayNow) Play(animation);
			else this.queue.Add((animation, fadeLength));
		}

		internal void Advance(float deltaTime) {
			foreach (AnimationState s in states.Where(s => s.playing)) {
				s.time += deltaTime;
				s.fadeLeft -= deltaTime;
				if (s.wrapMode == WrapMode.Once && s.time >= s.clip.length || s.fadeLeft <= 0f) s.playing = false;
			}
			if (queue.Count > 0 && !states.Any(s => s.playing)) {
				foreach ((string name, float fadeLength) in queue) CrossFade(name, fadeLength);
				queue.Clear();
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
