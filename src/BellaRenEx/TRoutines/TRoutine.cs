using System;
using System.Collections;
using UnityEngine;

namespace BellaRenEx.TRoutines
{
	/// <summary>
	/// A handle on a coroutine that may run on a host of its own; yielding it waits until the
	/// routine ends or its host stops it.
	/// </summary>
	public class TRoutine : CustomYieldInstruction
	{
		public static readonly TRoutine Null = new TRoutine(null);

		private static MonoBehaviour sharedHost;

		private readonly MonoBehaviour host;
		private Coroutine coroutine;
		private bool finished;

		private TRoutine(MonoBehaviour host)
		{
			this.host = host;
		}

		public override bool keepWaiting => host != null && !finished && host.gameObject.activeInHierarchy;

		public static TRoutine Start(IEnumerator routine)
		{
			if (sharedHost == null)
				sharedHost = new GameObject("TRoutines").AddComponent<Host>();
			return Start(sharedHost, routine);
		}

		public static TRoutine Start(MonoBehaviour host, IEnumerator routine)
		{
			TRoutine tRoutine = new TRoutine(host);
			tRoutine.coroutine = host.StartCoroutine(tRoutine.Run(routine));
			return tRoutine;
		}

		/// <summary>
		/// Stops this routine if it still runs and starts the given one in its place.
		/// </summary>
		public TRoutine Restart(MonoBehaviour host, IEnumerator routine)
		{
			if (this.host != null && coroutine != null && !finished)
			{
				this.host.StopCoroutine(coroutine);
				finished = true;
			}
			return Start(host, routine);
		}

		public static IEnumerator WaitFrames(int frames)
		{
			for (int i = 0; i < frames; i++)
				yield return null;
		}

		public static TRoutine StartAlphaFadeOutTween(ref CanvasGroup group, float duration, Action onComplete)
		{
			return Start(AlphaTween(group, 0f, duration, onComplete));
		}

		public static TRoutine StartAlphaFadeInTween(ref CanvasGroup group, float duration, Action onComplete)
		{
			return Start(AlphaTween(group, 1f, duration, onComplete));
		}

		private static IEnumerator AlphaTween(CanvasGroup group, float target, float duration, Action onComplete)
		{
			float start = group.alpha;
			for (float elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime)
			{
				group.alpha = Mathf.Lerp(start, target, elapsed / duration);
				yield return null;
			}
			group.alpha = target;
			onComplete?.Invoke();
		}

		private IEnumerator Run(IEnumerator routine)
		{
			yield return routine;
			finished = true;
		}

		private sealed class Host : MonoBehaviour
		{
		}
	}
}
