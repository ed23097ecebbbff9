using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One square of a cube face. A side is named by the way a run entered from it goes: 0 along the
/// block's forward, 1 along its right, 2 and 3 back along them. What it shows comes from the mission's
/// scheme, placed by lane and distance from the scheme's entry side.
/// </summary>
public class CubeBlock : MonoBehaviour {

	private static readonly Vector3[] directions = { Vector3.forward, Vector3.right, -Vector3.forward, -Vector3.right };

	public int id;
	public Cube cube;

	private List<Obstacle> obstacles = new List<Obstacle>();
	private List<Bonus> bonuses = new List<Bonus>();
	private List<Coin> coins = new List<Coin>();

	public List<Obstacle> Obstacles { get { return obstacles; } }
	public List<Bonus> Bonuses { get { return bonuses; } }

	public Vector3 Normal { get { return transform.rotation * Vector3.up; } }

	public Vector3 Direction(int entrySide) {
		return transform.rotation * directions[entrySide];
	}

	public int SideOf(Vector3 direction) {
		for (int side = 0; side < directions.Length; side++) {
			if (Vector3.Dot(Direction(side), direction) > 0.5f) {
				return side;
			}
		}
		return 0;
	}

	/// <summary>
	/// The point on the lane, at that distance from the entry side and that height above the face.
	/// </summary>
	public Vector3 GetPoint(int entrySide, int line, float distance, float height) {
		Vector3 forward = Direction(entrySide);
		Quaternion rotation = Quaternion.LookRotation(forward, Normal);
		return transform.position + forward * (distance - cube.blockSize / 2) + rotation * new Vector3((line - 1) * CubePosition.lineWidth, height);
	}

	/// <summary>
	/// Takes the coins within the distance off the block and returns them; they stay in the scene.
	/// </summary>
	public List<Coin> RemoveCoins(Vector3 position, float distance) {
		List<Coin> taken = coins.FindAll(c => c != null && Vector3.SqrMagnitude(c.GoTransform.position - position) <= distance * distance);
		coins.RemoveAll(c => c == null || taken.Contains(c));
		return taken;
	}

	public void RemoveObstacles(Vector3 position, float distance) {
		foreach (var obstacle in obstacles) {
			if (obstacle != null && Vector3.SqrMagnitude(obstacle.transform.position - position) <= distance * distance) {
				Destroy(obstacle.gameObject);
			}
		}
	}

	/// <summary>
	/// Replaces what the block shows with the scheme's obstacles, bonuses and coins.
	/// </summary>
	public void ShowWithMissionScheme(MissionScheme scheme) {
		foreach (var obstacle in obstacles) {
			if (obstacle != null) Destroy(obstacle.gameObject);
		}
		foreach (var bonus in bonuses) {
			if (bonus != null) Destroy(bonus.gameObject);
		}
		foreach (var coin in coins) {
			if (coin != null) Destroy(coin.gameObject);
		}
		obstacles = new List<Obstacle>();
		bonuses = new List<Bonus>();
		coins = new List<Coin>();

		foreach (var spec in scheme.obstacles) {
			Obstacle obstacle = Place<Obstacle>(scheme.entrySide, spec.line, spec.distance + spec.length / 2, 0);
			obstacle.kind = spec.kind;
			obstacle.line = spec.line;
			obstacle.distance = spec.distance;
			obstacle.length = spec.length;
			obstacle.bottom = spec.bottom;
			obstacle.top = spec.top;
			obstacles.Add(obstacle);
		}
		foreach (var spec in scheme.bonuses) {
			Bonus bonus = Place<Bonus>(scheme.entrySide, spec.line, spec.distance, Bonus.height / 2);
			bonus.type = spec.type;
			bonus.line = spec.line;
			bonus.distance = spec.distance;
			bonuses.Add(bonus);
		}
		// A coin spot is its lane (x) and its distance (y).
		foreach (var spot in scheme.coins) {
			coins.Add(Place<Coin>(scheme.entrySide, (int)spot.x, spot.y, Coin.height));
		}
	}

	private T Place<T>(int entrySide, int line, float distance, float height) where T : Component {
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = transform;
		go.transform.position = GetPoint(entrySide, line, distance, height);
		return go.AddComponent<T>();
	}
}
