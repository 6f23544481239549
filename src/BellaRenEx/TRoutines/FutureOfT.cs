using UnityEngine;

namespace BellaRenEx.TRoutines
{
	/// <summary>
	/// A value that a routine delivers later; yielding it waits until the value is there or its
	/// routine has ended without one; a failed call leaves its error.
	/// </summary>
	public class Future<T> : CustomYieldInstruction
	{
		private TRoutine routine;

		public bool isDone { get; private set; }

		public T value { get; private set; }

		public ErrorMap error { get; private set; }

		public override bool keepWaiting => !isDone && routine != null && routine.keepWaiting;

		public void LinkTo(TRoutine routine)
		{
			this.routine = routine;
		}

		public void Complete(T value)
		{
			this.value = value;
			isDone = true;
		}

		public void Fail(ErrorMap error)
		{
			this.error = error;
			isDone = true;
		}
	}
}
