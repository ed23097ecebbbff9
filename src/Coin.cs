/*
 * A coin in the scene. Its transform is cached on first read, and Disable hides the coin without
 * destroying it.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	public const float height = 0.5f;

	private Transform goTransform;
	public Transform GoTransform {
		get {
			if (goTransform == null) {
				goTransform = transform;
			}
			return goTransform;
		}
	}

	public void Disable() {
		gameObject.SetActive(false);
	}
}
