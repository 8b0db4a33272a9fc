/// <summary>
/// The animator's "State" values.
/// </summary>
public enum AniState
{
	Idle
}
