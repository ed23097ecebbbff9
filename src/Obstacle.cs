using UnityEngine;

/// <summary>
/// A box on a lane: from distance along the run for length, from bottom to top above the face. A low
/// wall is jumped, a bar is rolled under, water and the face's edge are jumped.
/// </summary>
public class Obstacle : MonoBehaviour {

	public enum Kind {
		Wall,
		Bar,
		Water,
		Edge
	}

	public Kind kind;
	public int line;
	public float distance;
	public float length = 1;
	public float bottom;
	public float top = 1;

	public bool CheckCollision(CubePosition position, HeroCollider collider) {
		return position.Meets(collider, line, distance, length, bottom, top);
	}

	public void Impact(Hero hero, ImpactDirection direction) {
		switch (kind) {
			case Kind.Water:
				hero.WaterHit();
				break;
			case Kind.Edge:
				hero.EdgeHit();
				break;
			default:
				hero.DefaultHit();
				break;
		}
	}

	public void UpdateBehaviour(Hero hero) {
	}
}
