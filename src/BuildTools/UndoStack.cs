using System;
using System.Collections.Generic;

/// <summary>
/// The build actions done and undone: Do runs an action and keeps it for Undo, Undo reverts the last
/// one and keeps it for Redo, Redo runs it again. A new action leaves nothing to redo.
/// </summary>
public static class UndoStack
{
	static readonly Stack<(Action redo, Action undo)> done = new Stack<(Action, Action)>();
	static readonly Stack<(Action redo, Action undo)> undone = new Stack<(Action, Action)>();

	public static void Do(Action action, Action undo)
	{
		action();
		done.Push((action, undo));
		undone.Clear();
	}

	public static bool Undo() => Move(done, undone, true);

	public static bool Redo() => Move(undone, done, false);

	static bool Move(Stack<(Action redo, Action undo)> from, Stack<(Action redo, Action undo)> to, bool undo)
	{
		if (from.Count == 0) return false;
		var action = from.Pop();
		(undo ? action.undo : action.redo)();
		to.Push(action);
		return true;
	}
}
