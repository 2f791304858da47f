public static class GlobalVars
{
	// Set when the player comes back to the gallery from an arcade machine, so the elevator intro is skipped.
	public static bool returnFromArcadeMachine = false;
}
