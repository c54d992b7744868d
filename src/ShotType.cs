/// <summary>
/// Where a hit lands; only head and lung shots have FPSPlayer tallies.
/// </summary>
public enum ShotType
{
	BodyShot,
	HeadShot,
	LungShot
}
