using UnityEngine;

/// <summary>
/// A power-up on a lane at a distance; running into it activates the power-up and it is gone.
/// </summary>
public class Bonus : MonoBehaviour {

	public const float height = 1;
	private const float length = 1;

	public PowerUpType type;
	public int line;
	public float distance;

	public bool CheckCollision(CubePosition position, HeroCollider collider) {
		return position.Meets(collider, line, distance - length / 2, length, 0, height);
	}

	public void Impact(Hero hero, ImpactDirection direction) {
		hero.ActivatePowerUp(type);
		Destroy(gameObject);
	}

	public void UpdateBehaviour(Hero hero) {
	}
}
