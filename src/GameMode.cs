/// <summary>
/// Two game modes as named: lifes (value 0) and forever (value 1).
/// </summary>
public enum GameMode
{
	lifes,
	forever
}
