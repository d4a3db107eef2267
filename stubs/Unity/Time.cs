// Stand-in for UnityEngine Time and coroutine yield types (WaitForSeconds, WaitUntil, Coroutine, AsyncOperation...).
using System;
using System.Collections;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time, s_UnscaledTime, s_Realtime, s_DeltaTime = 1f / 30f, s_UnscaledDeltaTime = 1f / 30f;
		internal static int s_FrameCount;
		public static float time => s_Time;
		/// <summary>
		/// Equals time here; it is not reset on scene load as it is in Unity.
		/// </summary>
		public static float timeSinceLevelLoad => s_Time;
		public static float deltaTime => s_DeltaTime;
		public static float unscaledTime => s_UnscaledTime;
		public static float unscaledDeltaTime => s_UnscaledDeltaTime;
		/// <summary>
		/// Returns the plain deltaTime; Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime => s_DeltaTime;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// Equals time here, where Unity gives the time at the start of the last fixed step.
		/// </summary>
		public static float fixedTime => s_Time;
		public static float realtimeSinceStartup => s_Realtime;
		public static int frameCount => s_FrameCount;
		public static float timeScale { get; set; } = 1f;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		// Called by the player loop: one frame of `dt` seconds unscaled.
		internal static void Advance(float dt)
		{
			// Unlike Unity, deltaTime is not clamped to maximumDeltaTime here, so a long frame
			// passes in whole.
			s_UnscaledDeltaTime = dt; s_DeltaTime = dt * timeScale;
			s_UnscaledTime += dt; s_Realtime += dt; s_Time += s_DeltaTime; s_FrameCount++;
		}
		internal static void Reset() { s_Time = s_UnscaledTime = s_Realtime = 0; s_DeltaTime = s_UnscaledDeltaTime = 1f / 30f; s_FrameCount = 0; timeScale = 1f; }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Routine;
		internal bool m_Done;
		internal object m_Wait;       // what it yielded last
		internal float m_Until;       // WaitForSeconds: game time to resume at
		internal int m_Frame = -1;    // frame of its last step
		internal Coroutine m_Waiter;  // the coroutine waiting for this one
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Routine = routine; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float m_End = -1;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting { get { if (m_End < 0) m_End = Time.realtimeSinceStartup + waitTime; if (Time.realtimeSinceStartup < m_End) return true; m_End = -1; return false; } }
		public override void Reset() => m_End = -1;
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => !m_Predicate();
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => m_Predicate();
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;
		internal float m_Progress;
		Action<AsyncOperation> m_Completed;
		public bool isDone { get { Poll(); return m_IsDone; } }
		public float progress { get { Poll(); return m_Progress; } }
		internal virtual void Poll() { }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
		public event Action<AsyncOperation> completed { add { if (m_IsDone) value(this); else m_Completed += value; } remove => m_Completed -= value; }
		internal void Complete() { if (m_IsDone) return; m_Progress = 1f; m_IsDone = true; var c = m_Completed; m_Completed = null; c?.Invoke(this); }
	}
}
