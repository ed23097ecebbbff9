using UnityEngine;

/// <summary>
/// A runner's frame: the centre lane on the ground, turned forward along the run and up off the face,
/// and the lane and height offsets from it.
/// </summary>
public class PointTransform {

	public PointTransform(Vector3 rootPosition, Quaternion rotation, float rightOffset, float upOffset) {
		RootPosition = rootPosition;
		Rotation = rotation;
		RightOffset = rightOffset;
		UpOffset = upOffset;
	}

	public Vector3 RootPosition { get; private set; }
	public Quaternion Rotation { get; private set; }
	public float RightOffset { get; private set; }
	public float UpOffset { get; private set; }

	public Vector3 Right { get { return Rotation * Vector3.right; } }
	public Vector3 Up { get { return Rotation * Vector3.up; } }

	public Vector3 Position { get { return RootPosition + Right * RightOffset + Up * UpOffset; } }
}
