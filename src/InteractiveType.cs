/// <summary>
/// Kind of interactive object; GalleryScenes.Exhibit assigns one to each exhibit's iType.
/// </summary>
public enum InteractiveType
{
	Quiz,
	Item,
	TeaserLaunch,
	Book,
	Purchase,
	RandomTalk,
	MachineGame,
	Facebook,
	Interestpoint
}
