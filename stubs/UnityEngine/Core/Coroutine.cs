// Stand-in for UnityEngine.Coroutine and the engine's coroutine scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal float resumeAt;
		internal int yieldFrame;
		internal bool done;

		internal Coroutine()
		{
		}
	}

	internal static class Coroutines
	{
		internal enum Phase
		{
			Fixed,
			Update,
			EndOfFrame
		}

		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.stack.Push(routine);
			running.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.waitingFor = null;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e, co.owner);
					Finish(co);
					return;
				}
				if (co.done)
					return;
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0)
					{
						Finish(co);
						ResumeWaiting(co);
					}
					continue;
				}
				object current = top.Current;
				IEnumerator nested = current as IEnumerator;
				if (nested != null)
				{
					co.stack.Push(nested);
					continue;
				}
				co.waitingFor = current;
				co.yieldFrame = Time.frameCount;
				WaitForSeconds seconds = current as WaitForSeconds;
				if (seconds != null)
					co.resumeAt = Time.time + seconds.seconds;
				return;
			}
		}

		static void ResumeWaiting(Coroutine finished)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (!co.done && co.waitingFor == finished && !co.owner.destroyed && co.owner.go.activeInHierarchy)
					Step(co);
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			running.Remove(co);
		}

		static bool Ready(Coroutine co, Phase phase)
		{
			object wait = co.waitingFor;
			if (wait is WaitForEndOfFrame)
				return phase == Phase.EndOfFrame;
			if (wait is WaitForFixedUpdate)
				return phase == Phase.Fixed && Time.frameCount > co.yieldFrame;
			if (phase != Phase.Update)
				return false;
			if (wait is WaitForSeconds)
				return Time.time >= co.resumeAt;
			if (wait is Coroutine)
				return ((Coroutine)wait).done;
			if (wait is AsyncOperation)
				return ((AsyncOperation)wait).isDone;
			return Time.frameCount > co.yieldFrame;
		}

		internal static void Resume(Phase phase)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done)
					continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy)
				{
					Finish(co);
					continue;
				}
				if (Ready(co, phase))
					Step(co);
			}
		}

		internal static void Stop(MonoBehaviour owner, Coroutine routine)
		{
			if (routine != null && routine.owner == owner)
				Finish(routine);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (ReferenceEquals(co.owner, owner))
					Finish(co);
			}
		}

		internal static void Reset()
		{
			running.Clear();
		}
	}
}
