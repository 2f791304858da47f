/// <summary>
/// Arcade game kinds; GalleryScenes sets the gallery's arcade machine to Minigolf.
/// </summary>
public enum MachineGameType
{
	No_arcade,
	Minigolf,
	Ninjas
}
