using UnityEngine;

/// <summary>
/// Where a runner is on the cube: the block, the side it entered from, the lane (0 to 2, left to
/// right), the distance run into the block and the height above the face.
/// </summary>
public class CubePosition {

	public const float lineWidth = 2;

	public System.Action<CubePosition> onBlockChanged;

	private float blockDistance;

	public CubePosition(Cube cube, StartPoint startPoint) {
		Cube = cube;
		Block = cube.GetBlock(startPoint.blockId);
		BlockEntrySide = startPoint.entrySide;
		Line = startPoint.line;
	}

	public Cube Cube { get; private set; }
	public CubeBlock Block { get; private set; }
	public int BlockEntrySide { get; private set; }
	public int Line { get; private set; }
	public float Height { get; private set; }

	/// <summary>
	/// The distance run so far, less what was run back.
	/// </summary>
	public float FullDistance { get; private set; }

	public float GroundLevel { get { return 0; } }
	public bool IsOnGround { get { return Height <= GroundLevel; } }

	/// <summary>
	/// To the face's edge ahead; just past an edge, minus the distance back to it, which is the nearer.
	/// </summary>
	public float ForwardDistanceToBorder {
		get {
			float along = Vector3.Dot(RootPoint.RootPosition, Block.Direction(BlockEntrySide));
			float ahead = Cube.HalfSize - along;
			float behind = Cube.HalfSize + along;
			return behind < ahead ? -behind : ahead;
		}
	}

	public PointTransform RootPoint {
		get {
			Quaternion rotation = Quaternion.LookRotation(Block.Direction(BlockEntrySide), Block.Normal);
			return new PointTransform(Block.GetPoint(BlockEntrySide, 1, blockDistance, 0), rotation, (Line - 1) * lineWidth, Height);
		}
	}

	public void SetLine(int line) {
		Line = Mathf.Clamp(line, 0, 2);
	}

	public bool Left() {
		if (Line == 0) return false;
		Line--;
		return true;
	}

	public bool Right() {
		if (Line == 2) return false;
		Line++;
		return true;
	}

	/// <summary>
	/// A negative distance runs back. Each block border crossed, either way, moves to that block and
	/// raises onBlockChanged.
	/// </summary>
	public void Forward(float distance) {
		FullDistance += distance;
		blockDistance += distance;
		while (blockDistance >= Cube.blockSize) {
			blockDistance -= Cube.blockSize;
			Cube.ConnectedBlock next = Cube.GetConnectedBlocks(Block, BlockEntrySide)[0];
			ChangeBlock(next.block, next.entryPoint);
		}
		while (blockDistance < 0) {
			blockDistance += Cube.blockSize;
			Vector3 back = -Block.Direction(BlockEntrySide);
			CubeBlock previous = Cube.NextBlock(Block, ref back);
			ChangeBlock(previous, previous.SideOf(-back));
		}
	}

	public void Upward(float distance) {
		Height = Mathf.Clamp(Height + distance, GroundLevel, float.MaxValue);
	}

	/// <summary>
	/// Whether the collider, from the runner's distance forward and from its height up, meets a box on
	/// the lane that spans length from distance and bottom to top.
	/// </summary>
	public bool Meets(HeroCollider collider, int line, float distance, float length, float bottom, float top) {
		return line == Line
			&& distance < blockDistance + collider.Lenght && blockDistance < distance + length
			&& bottom < Height + collider.Height && Height < top;
	}

	private void ChangeBlock(CubeBlock block, int entrySide) {
		Block = block;
		BlockEntrySide = entrySide;
		if (onBlockChanged != null) {
			onBlockChanged(this);
		}
	}
}
