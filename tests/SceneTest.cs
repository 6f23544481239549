using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty scene and keeps the messages logged during it.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly List<(string message, LogType type)> logs = new List<(string, LogType)>();

	protected SceneTest()
	{
		StandIn.Reset();
		WindowManager.stack.Clear();
		Application.logMessageReceived += Record;
	}

	private void Record(string message, string stackTrace, LogType type) => logs.Add((message, type));

	public virtual void Dispose()
	{
		Application.logMessageReceived -= Record;
	}
}
