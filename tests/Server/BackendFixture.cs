using System;
using GameServer;

/// <summary>
/// One stand-in backend for a test class, with the game's server URLs pointed at it.
/// </summary>
public sealed class BackendFixture : IDisposable
{
	public readonly Backend backend = Backend.Start();

	public void PointServerAtBackend()
	{
		_u.Server.auth = backend.Url + "auth/v0/";
		_u.Server.game = _u.Server.catalog = backend.Url + "game/v0/";
		_u.Server.email = backend.Url + "email/v0/";
	}

	public void Dispose() => backend.Dispose();
}
