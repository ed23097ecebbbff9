using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Six faces of size x size square blocks around the origin. A run crosses a face block by block and
/// goes over the face's edge onto the next face, turning down with it.
/// </summary>
public class Cube : MonoBehaviour {

	/// <summary>
	/// The block a run enters next, and the side it enters from.
	/// </summary>
	public class ConnectedBlock {
		public CubeBlock block;
		public int entryPoint;
	}

	public int size = 3;
	public float blockSize = 10;

	private CubeBlock[] blocks;

	/// <summary>
	/// Built on first use, so a copy of the prefab has its blocks as soon as it is asked for them.
	/// Block ids run face by face, row by row.
	/// </summary>
	public CubeBlock[] Blocks {
		get {
			if (blocks == null) {
				Build();
			}
			return blocks;
		}
	}

	public float HalfSize { get { return size * blockSize / 2; } }

	public CubeBlock GetBlock(int id) {
		return Blocks[id];
	}

	public List<ConnectedBlock> GetConnectedBlocks(CubeBlock block, int entrySide) {
		Vector3 direction = block.Direction(entrySide);
		CubeBlock next = NextBlock(block, ref direction);
		return new List<ConnectedBlock> { new ConnectedBlock { block = next, entryPoint = next.SideOf(direction) } };
	}

	/// <summary>
	/// The block beside this one in that direction. Over the face's edge the direction turns down with
	/// the cube: it becomes the old face's inward normal.
	/// </summary>
	public CubeBlock NextBlock(CubeBlock block, ref Vector3 direction) {
		Vector3 centre = block.transform.position;
		Vector3 next = centre + direction * blockSize;
		if (Vector3.Dot(next, direction) > HalfSize) {
			next = centre + (direction - block.Normal) * (blockSize / 2);
			direction = -block.Normal;
		}
		foreach (var candidate in Blocks) {
			if (Vector3.SqrMagnitude(candidate.transform.position - next) < blockSize * blockSize / 16) {
				return candidate;
			}
		}
		return null;
	}

	private void Build() {
		Vector3[] normals = { Vector3.up, -Vector3.up, Vector3.right, -Vector3.right, Vector3.forward, -Vector3.forward };
		blocks = new CubeBlock[normals.Length * size * size];
		for (int face = 0; face < normals.Length; face++) {
			Vector3 normal = normals[face];
			// Each face's rows run along v and its columns along u = normal x v.
			Vector3 v = face < 2 ? Vector3.forward : Vector3.up;
			Quaternion rotation = Quaternion.LookRotation(v, normal);
			Vector3 u = rotation * Vector3.right;
			for (int row = 0; row < size; row++) {
				for (int column = 0; column < size; column++) {
					int id = (face * size + row) * size + column;
					GameObject go = new GameObject("Block" + id);
					go.transform.parent = transform;
					go.transform.position = normal * HalfSize + u * ((column + 0.5f) * blockSize - HalfSize) + v * ((row + 0.5f) * blockSize - HalfSize);
					go.transform.rotation = rotation;
					CubeBlock block = go.AddComponent<CubeBlock>();
					block.id = id;
					block.cube = this;
					blocks[id] = block;
				}
			}
		}
	}
}
