/// <summary>
/// Which way a hit came, as Obstacle.Impact receives it.
/// </summary>
public enum ImpactDirection {
	Left,
	Right,
	Forward
}
