/*
 * Turns keys and swipes into Hero calls. Arrows move, number keys activate power-ups, and a
 * coroutine advances the hero once per frame. The dominant axis of a drag's first movement picks
 * the move.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System;

public class HeroInputController : MonoBehaviour, IBeginDragHandler {

	public Hero hero;

	private bool firstTap;
	private DateTime lastClickTime = DateTime.Now;

	public void SetHero(Hero hero) {
		this.hero = hero;
	}

	void OnEnable() {
		// Ties running to the component: enabling starts the loop and disabling stops it.
		StartCoroutine(Run());
	}

	void OnDisable() {
		StopAllCoroutines();
	}

	void Update() {
		if (hero != null) {
			// Keys act on release, once per press.
			if (Input.GetKeyUp(KeyCode.UpArrow)) {
				hero.Jump();
			}
			if (Input.GetKeyUp(KeyCode.DownArrow)) {
				hero.Roll();
			}
			if (Input.GetKeyUp(KeyCode.LeftArrow)) {
				hero.ShiftLeft();
			}
			if (Input.GetKeyUp(KeyCode.RightArrow)) {
				hero.ShiftRight();
			}
			if (Input.GetKeyUp(KeyCode.Space)) {
				hero.Restore();
			}
			if (Input.GetKeyUp(KeyCode.Alpha1)) {
				hero.ActivatePowerUp(PowerUpType.WindShoes);
			}
			if (Input.GetKeyUp(KeyCode.Alpha2)) {
				hero.ActivatePowerUp(PowerUpType.Bubble);
			}
			if (Input.GetKeyUp(KeyCode.Alpha3)) {
				hero.ActivatePowerUp(PowerUpType.CoinDoubler);
			}
			if (Input.GetKeyUp(KeyCode.Alpha4)) {
				hero.ActivatePowerUp(PowerUpType.Crown);
			}
			if (Input.GetKeyUp(KeyCode.Alpha5)) {
				hero.ActivatePowerUp(PowerUpType.PiggyBank);
			}
		}


	}

	private IEnumerator Run() {
		while (true) {
			// Waiting for frame end places the forward step after that frame's updates. It still
			// uses this frame's deltaTime.
			yield return new WaitForEndOfFrame();
			if (hero != null) {
				hero.Run(Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// Vertical wins only when strictly larger, so ties go horizontal, and an x of 0 shifts left.
	/// For example, a delta of (3, -5) rolls.
	/// </summary>
	public void OnBeginDrag(PointerEventData eventData) {
		firstTap = false;
		float x = eventData.delta.x;
		float y = eventData.delta.y;
		if (Mathf.Abs(y) > Mathf.Abs(x)) {
			if (y > 0) {
				hero.Jump();
			}
			else {
				hero.Roll();
			}
		}
		else {
			if (x > 0) {
				hero.ShiftRight();
			}
			else {
				hero.ShiftLeft();
			}
		}
	}
}
