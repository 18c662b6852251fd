using System;

/// <summary>
/// A racer's recorded path (type of Racer.historyCurrent and historyBest), replayed by ghosts.
/// </summary>
public class RacerHistory
{
	/// <summary>
	/// A copy that no longer records, so it keeps the path as it is now.
	/// </summary>
	public RacerHistory GetStaticCopy()
	{
		throw new NotImplementedException();
	}
}
