/// <summary>
/// One change of a horse's speed profile: from second index on, the horse runs at speed (metres per
/// frame). A struct, so each entry added to RaceSpeeds.speedArrayList is its own copy.
/// </summary>
public struct SpeedArrayStruct
{
	public int index;
	public float speed;
}
