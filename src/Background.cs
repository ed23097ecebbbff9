/// <summary>
/// BackgroundView's animator states, in their order.
/// </summary>
public enum Background
{
	Transparent,
	Space,
	Forest
}
