using UnityEngine;

/// <summary>
/// Follows the hero from behind and above, looking at the point it runs over.
/// </summary>
public class HeroCamera : MonoBehaviour {

	private static readonly Vector3 offset = new Vector3(0, 4, -7);

	private Hero hero;

	private Transform cachedTransform;
	public Transform goTransform {
		get {
			if (cachedTransform == null) {
				cachedTransform = transform;
			}
			return cachedTransform;
		}
	}

	public void Init(Hero hero) {
		this.hero = hero;
	}

	void Update() {
		if (hero == null || hero.CubePosition == null) return;
		PointTransform root = hero.CubePosition.RootPoint;
		goTransform.position = root.RootPosition + root.Rotation * offset;
		goTransform.rotation = Quaternion.LookRotation(root.RootPosition - goTransform.position, root.Up);
	}
}
