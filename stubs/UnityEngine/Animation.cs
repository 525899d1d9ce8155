// Stand-in for the Unity 4 engine: Animation (legacy clips). Clips are art, so any clip name exists with a placeholder
// length; states advance lazily with Time.time, and the clip playing is read back through Internal_Current.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
	public enum QueueMode { PlayNow = 2 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class Animation : Behaviour
	{
		// Name of the default clip Play() starts (clips are art; a prefab may set another name).
		public string Internal_DefaultClip = "default";
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		WrapMode m_WrapMode;
		float m_Synced;
		static int s_Serial;

		public WrapMode wrapMode
		{
			get { return m_WrapMode; }
			set { m_WrapMode = value; foreach (AnimationState s in m_States.Values) s.wrapMode = value; }
		}

		/// <summary>
		/// Any name gets a state here, made on first use. Unity's indexer returns null for a name
		/// that has no clip.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				Sync();
				AnimationState s;
				if (!m_States.TryGetValue(name, out s)) m_States[name] = s = new AnimationState(name, m_WrapMode);
				return s;
			}
		}

		public bool IsPlaying(string name) { return this[name].enabled; }

		// The clip playing: the enabled state not being faded out on the highest layer, latest started among equals.
		public string Internal_Current
		{
			get
			{
				Sync();
				AnimationState best = null;
				foreach (AnimationState s in m_States.Values)
					if (s.enabled && s.m_Target > 0f && (best == null || s.layer > best.layer || s.layer == best.layer && s.m_Started > best.m_Started)) best = s;
				return best == null ? null : best.name;
			}
		}

		public bool Play() { return Internal_DefaultClip != null && Play(Internal_DefaultClip); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		/// <summary>
		/// This always returns true and starts even an unknown name. Unity returns false when there
		/// is no clip to play.
		/// </summary>
		public bool Play(string animation, PlayMode mode) { Start(this[animation], 0f, mode, false); return true; }
		public void CrossFade(string animation) { CrossFade(animation, 0.3f); }
		public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Start(this[animation], fadeLength, mode, false); }
		public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }
		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode) { return Start(this[animation], 0f, mode, true); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return CrossFadeQueued(animation, fadeLength, queue, PlayMode.StopSameLayer); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return Start(this[animation], fadeLength, mode, true); }

		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState s = this[animation];
			if (!s.enabled && targetWeight > 0f) { s.Begin(++s_Serial); s.weight = 0f; }
			s.FadeTo(targetWeight, fadeLength, false);
		}

		public void Stop() { Sync(); foreach (AnimationState s in m_States.Values) s.End(); }
		public void Stop(string name) { this[name].End(); }
		// Synchronises the playback speed of a layer's clips; with no skeleton to pose there is nothing to keep.
		public void SyncLayer(int layer) { Sync(); }

		// Queued clips (QueueMode.PlayNow) start at once from the beginning, as a fresh copy of the clip would.
		AnimationState Start(AnimationState s, float fade, PlayMode mode, bool rewind)
		{
			foreach (AnimationState o in m_States.Values)
				if (o != s && o.enabled && (mode == PlayMode.StopAll || o.layer == s.layer))
				{
					if (fade > 0f) o.FadeTo(0f, fade, true); else o.End();
				}
			if (!s.enabled || rewind) { s.Begin(++s_Serial); s.weight = fade > 0f ? 0f : 1f; }
			s.FadeTo(1f, fade, false);
			return s;
		}

		void Sync()
		{
			float dt = Time.time - m_Synced;
			m_Synced = Time.time;
			if (dt > 0f) foreach (AnimationState s in m_States.Values) s.Advance(dt);
		}

		protected internal override void Internal_Cloned(Component original)
		{
			Dictionary<string, AnimationState> states = m_States;
			m_States = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> kv in states) m_States[kv.Key] = kv.Value.Copy();
		}
	}

	public class AnimationState
	{
		internal const float PlaceholderLength = 1f;
		readonly string m_Name;
		List<Transform> m_Mixing = new List<Transform>();
		internal float m_Target, m_FadeSpeed;
		internal bool m_StopWhenFaded;
		internal int m_Started;

		internal AnimationState(string name, WrapMode wrapMode) { m_Name = name; this.wrapMode = wrapMode; speed = 1f; }

		public string name { get { return m_Name; } }
		public bool enabled;
		public float weight;
		public float time;
		public int layer;
		public float speed;
		public WrapMode wrapMode;
		/// <summary>
		/// Every clip lasts one second here. Unity reports the clip's real length.
		/// </summary>
		public float length { get { return PlaceholderLength; } }
		public float normalizedSpeed { get { return speed / length; } set { speed = value * length; } }
		public void AddMixingTransform(Transform mix) { AddMixingTransform(mix, true); }
		/// <summary>
		/// The recursive flag is ignored here, and the stored transforms have no effect. In Unity
		/// the mix limits the state to that transform, and also to its children when recursive is
		/// true.
		/// </summary>
		public void AddMixingTransform(Transform mix, bool recursive) { m_Mixing.Add(mix); }

		internal void Begin(int serial) { enabled = true; time = 0f; m_Started = serial; }
		internal void End() { enabled = false; time = 0f; weight = 0f; m_Target = 0f; m_FadeSpeed = 0f; }
		internal void FadeTo(float target, float fadeLength, bool stop)
		{
			m_Target = target; m_StopWhenFaded = stop;
			if (fadeLength > 0f) m_FadeSpeed = System.Math.Abs(target - weight) / fadeLength;
			else { weight = target; m_FadeSpeed = 0f; if (stop && target <= 0f) End(); }
		}
		internal void Advance(float dt)
		{
			if (!enabled) return;
			time += dt * speed;
			if (m_FadeSpeed > 0f)
			{
				float step = m_FadeSpeed * dt;
				weight = System.Math.Abs(m_Target - weight) <= step ? m_Target : weight + (m_Target > weight ? step : -step);
				if (weight == m_Target) { m_FadeSpeed = 0f; if (m_StopWhenFaded && m_Target <= 0f) { End(); return; } }
			}
			if ((wrapMode == WrapMode.Once || wrapMode == WrapMode.Default) && (speed >= 0f ? time >= length : time <= 0f)) End();
		}
		internal AnimationState Copy()
		{
			AnimationState c = (AnimationState)MemberwiseClone();
			c.m_Mixing = new List<Transform>(m_Mixing);
			return c;
		}
	}
}
