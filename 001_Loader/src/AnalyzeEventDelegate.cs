namespace Loader
{
	/// <summary>
	/// A listener of the stat events (AnalyzeManager.Event): the event id and its arguments.
	/// </summary>
	public delegate void AnalyzeEventDelegate(int eventId, string args);
}
