	/// <summary>
	/// Logs its event name on the first Dispatch only; a null name marks it used.
	/// </summary>
	public struct GAEventOnce
	{
		internal string e;

		public GAEventOnce(string _e)
		{
			e = _e;
		}

		internal bool isUsed { get { return e == null; } }
		internal void Dispatch()
		{
			if (e == null) return;
			BellaRen.GALogEvent(e);
			e = null;
		}
	}
