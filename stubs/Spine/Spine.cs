// Stand-in for the Spine runtime (spine-csharp): skeleton data whose every animation lasts a fixed time,
// bones at the origin, and an AnimationState whose tracks play, queue and loop by time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	/// <summary>A list that the runtime exposes; the game only enumerates it.</summary>
	public class ExposedList<T>
	{
		readonly List<T> items = new List<T>();

		internal int Count { get { return items.Count; } }
		internal T this[int index] { get { return items[index]; } }
		internal void Add(T item) { items.Add(item); }

		public List<T>.Enumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	/// <summary>An animation of the placeholder art: a name and a fixed duration.</summary>
	public class Animation
	{
		internal Animation(string name, float duration) { this.name = name; this.duration = duration; }

		public string name { get; }
		public float duration { get; }
	}

	/// <summary>The animations of a skeleton: any name asked for exists, lasting one second.</summary>
	public class SkeletonData
	{
		internal const float animationDuration = 1f;
		readonly Dictionary<string, Animation> byName = new Dictionary<string, Animation>();

		/// <summary>The animations asked for so far, in the order they were first asked for.</summary>
		public ExposedList<Animation> animations { get; } = new ExposedList<Animation>();

		/// <summary>The animation of that name, made on the first ask; null for an empty name, as no animation has it.</summary>
		public Animation FindAnimation(string animationName)
		{
			if (animationName == null) throw new ArgumentNullException(nameof(animationName), "animationName cannot be null.");
			if (animationName.Length == 0) return null;
			if (!byName.TryGetValue(animationName, out Animation animation))
			{
				byName[animationName] = animation = new Animation(animationName, animationDuration);
				animations.Add(animation);
			}
			return animation;
		}
	}

	/// <summary>A bone of the placeholder skeleton; it stays where it is put (the origin by default).</summary>
	public class Bone
	{
		internal Bone(string name) { this.name = name; }

		internal readonly string name;
		public float worldX, worldY;
	}

	/// <summary>A skeleton instance: its data, its bones and its tint.</summary>
	public class Skeleton
	{
		readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();
		internal Color color = new Color(1f, 1f, 1f, 1f);

		internal Skeleton(SkeletonData data) { this.data = data; }

		public SkeletonData data { get; }

		/// <summary>The bone of that name, made on the first ask.</summary>
		public Bone FindBone(string boneName)
		{
			if (boneName == null) throw new ArgumentNullException(nameof(boneName), "boneName cannot be null.");
			if (!bones.TryGetValue(boneName, out Bone bone)) bones[boneName] = bone = new Bone(boneName);
			return bone;
		}
	}

	public class EventData
	{
		internal EventData(string name) { this.name = name; }

		public string name { get; }
	}

	public class Event
	{
		internal Event(EventData data) { Data = data; }

		public EventData Data { get; }
	}

	/// <summary>An animation playing or queued on a track.</summary>
	public class TrackEntry
	{
		internal Animation animation;
		internal bool loop;
		/// <summary>Queued: the previous entry's TrackTime at which this one starts.</summary>
		internal float delay;
		internal TrackEntry next;

		/// <summary>The seconds played since the entry started; it runs on past the end of a held entry.</summary>
		public float TrackTime { get; set; }

		public override string ToString() { return animation.name; }
	}

	/// <summary>
	/// The tracks of a skeleton. A looping entry loops; a non-looping one holds its last frame and stays
	/// current until replaced. AddAnimation queues as Spine does: a delay above 0 counts from the start of
	/// the entry before it, a delay of 0 or less from its end (for a looping entry, the end of its loop in
	/// progress). The placeholder art has no events of its own: an animation named in eventsOf fires
	/// that event at half its duration (each loop, if it loops).
	/// </summary>
	public class AnimationState
	{
		public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

		/// <summary>Animation name to the event name it fires at half its duration; the host fills it.</summary>
		internal static readonly Dictionary<string, string> eventsOf = new Dictionary<string, string>();

		readonly List<TrackEntry> tracks = new List<TrackEntry>();
		readonly SkeletonData data;

		internal AnimationState(SkeletonData data) { this.data = data; }

		public event TrackEntryEventDelegate Event;

		public float TimeScale { get; set; } = 1f;

		/// <summary>Plays the animation on the track at once, dropping what was queued there.</summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = newEntry(animationName, loop);
			while (tracks.Count <= trackIndex) tracks.Add(null);
			tracks[trackIndex] = entry;
			return entry;
		}

		/// <summary>Queues the animation after the track's last entry, or plays it at once on an empty track.</summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry last = GetCurrent(trackIndex);
			if (last == null) return SetAnimation(trackIndex, animationName, loop);
			TrackEntry entry = newEntry(animationName, loop);
			while (last.next != null) last = last.next;
			if (delay <= 0f)
			{
				float duration = last.animation.duration;
				if (last.loop && duration > 0f) delay += duration * (1 + (int)(last.TrackTime / duration));
				else delay += Math.Max(duration, last.TrackTime);
			}
			entry.delay = delay;
			last.next = entry;
			return entry;
		}

		public void ClearTracks() { tracks.Clear(); }

		/// <summary>The entry playing on the track, or null.</summary>
		public TrackEntry GetCurrent(int trackIndex) { return trackIndex < tracks.Count ? tracks[trackIndex] : null; }

		TrackEntry newEntry(string animationName, bool loop)
		{
			Animation animation = data.FindAnimation(animationName);
			if (animation == null) throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
			return new TrackEntry { animation = animation, loop = loop };
		}

		/// <summary>Advances every track by the seconds times TimeScale, moves on to queued entries, then fires the events passed.</summary>
		internal void update(float delta)
		{
			List<(TrackEntry, Event)> fired = new List<(TrackEntry, Event)>();
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry entry = tracks[i];
				if (entry == null) continue;
				float from = entry.TrackTime, to = from + delta * TimeScale;
				while (entry.next != null && to >= entry.next.delay - 0.0001f)
				{
					eventsPassed(entry, from, entry.next.delay, fired);
					entry.TrackTime = entry.next.delay;
					to = Math.Max(0f, to - entry.next.delay); from = 0f;
					entry = tracks[i] = entry.next;
				}
				eventsPassed(entry, from, to, fired);
				entry.TrackTime = to;
			}
			foreach ((TrackEntry entry, Event e) in fired) Event?.Invoke(entry, e);
		}

		static void eventsPassed(TrackEntry entry, float from, float to, List<(TrackEntry, Event)> fired)
		{
			if (to <= from || !eventsOf.TryGetValue(entry.animation.name, out string name)) return;
			float duration = entry.animation.duration, at = duration / 2f;
			int count = !entry.loop ? (from < at && at <= to ? 1 : 0)
				: duration <= 0f ? 0 : (int)Math.Floor((to - at) / duration) - (int)Math.Floor((from - at) / duration);
			for (int k = 0; k < count; k++) fired.Add((entry, new Event(new EventData(name))));
		}
	}
}
