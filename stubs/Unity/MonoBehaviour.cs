// Stand-in of the Unity engine (UnityEngine): MonoBehaviour, coroutines and what they wait for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Base of the game's scripts: Awake, OnEnable, Start, Update, OnDestroy are called by the frame loop.</summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;
		[NonSerialized] internal bool onState;

		/// <summary>Runs the routine up to its first yield now, then once a frame after Update until it ends.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (gameObject == null || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			EngineHost.StartCoroutine(co);
			return co;
		}
	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float waitUntil;
		internal int lastFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		/// <summary>True when the thing the routine yielded no longer holds it.</summary>
		internal bool Ready
		{
			get
			{
				switch (waitFor)
				{
					case WaitForSeconds _: return Time.time >= waitUntil - 1e-5f;
					case WWW w: return w.isDone;
					case AsyncOperation a: return a.done;
					case Coroutine c: return c.done;
					default: return true;
				}
			}
		}

		/// <summary>Advances the routine to its next yield (nested routines run inside it).</summary>
		internal void Step()
		{
			lastFrame = Time.frames;
			waitFor = null;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				waitFor = y;
				if (y is WaitForSeconds s) waitUntil = Time.time + s.seconds;
				return;
			}
			done = true;
		}
	}

	/// <summary>Waits the given simulated seconds.</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>Progress of an asynchronous operation (a scene load).</summary>
	public class AsyncOperation
	{
		internal bool done;
	}
}
