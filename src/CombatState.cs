/// <summary>
/// Nine combat phases, from EnterCinematic (0) through StatsScreen (8), in declared order.
/// </summary>
public enum CombatState
{
	EnterCinematic,
	Combat,
	Break,
	BreakQTE,
	RibbonEnd,
	DieJaffa,
	DiePlayer,
	NewEnemyCinematic,
	StatsScreen
}
