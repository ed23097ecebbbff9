using System;

/// <summary>
/// Where a mission's run begins: the block, the side it is entered from and the lane.
/// </summary>
[Serializable]
public class StartPoint
{
	public int blockId;
	public int entrySide;
	public int line;
}
