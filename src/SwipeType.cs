// The first eight are the swipe directions in 45 degree sectors, as CloseCombatController.CheckSwipe
// and the attack ids of EnemyIdle count them; the energy values are the special attacks.
public enum SwipeType
{
	left_to_right = 0,
	upLeft_to_bottomRight,
	up_to_down,
	topRight_to_bottomLeft,
	right_to_left,
	bottomRight_to_upLeft,
	down_to_up,
	bottomLeft_To_upRight = 7,
	none,
	energy_left,
	energy_right,
	energy_center = 13
}
