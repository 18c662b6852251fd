using System;

/// <summary>
/// Phases of a race. Distinct bits, so a set of states can be kept as a mask.
/// </summary>
[Flags]
public enum RaceControllerState {
	PreStart = 1,
	Countdown = 2,
	Racing = 4,
	Finished = 8,
}
