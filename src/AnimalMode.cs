/// <summary>
/// Level-based animals take damage and count as kills; a jungle animal must not be shot.
/// </summary>
public enum AnimalMode
{
	Level_Based,
	Jungle
}
