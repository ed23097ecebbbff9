/*
 * Presents the runner character in the scene. Each frame, UpdateCharacter copies state from a Hero
 * into this object's transform, the shadow, the animator parameters and the visibility of bonus
 * props. The other public methods are one-shot reactions: each starts an animator state, plays a
 * clip on the shared oneShotAudio source, or switches on an effect object, or some mix of these.
 * The System.Random instance picks among animation and sound variants. Lane changes are smoothed
 * through two fields: targetRightOffset is written during each update, and currentRightOffset
 * moves toward it on the next one.
 */
using System;
using UnityEngine;

public class Character : MonoBehaviour
{
    #region Sound Bites

    public Animator animationController;
    
    public AudioSource oneShotAudio;

    public AudioClip jumpSFX;

    public AudioClip[] bigJumpSFXs;

    public AudioClip faceJumpSFX;
    
    public AudioClip shiftLeftSFX;

    public AudioClip shiftRightSFX;

    public AudioClip[] rollSFXs;

    //Damage
    public GameObject impactFrontVFX;

    public AudioClip impactFrontSFX;

    public GameObject fallToWaterVFX;

    public AudioClip fallToWaterSFX;

    public AudioClip fallFromEdgeSFX;


    //Reward

    public Animator coinPickUpVFX;
    public AudioClip[] coinKeepSFXs;
    public AudioClip bubblePickUpSFX;
    public AudioClip coinDoublerPickUpSFX;
    public Material coinMaterial;
    public Vector2 coinDefaultOffset;
    public Vector2 coinDoubleOffset;
    public AudioClip crownPickUpSFX;
    public AudioClip cloverPickUpSFX;
    public AudioClip[] piggyBankPickUpSFXs;
    public AudioClip windShoesPickUpSFX;
    public GameObject bonusPickUpVFX;
    public GameObject windShoesPickUpVFX;

    public GameObject defaultObstacleRemoveVFX;
    public AudioClip defaultObstacleRemoveSFX;

    public GameObject savemeObstacleRemoveVFX;
    public AudioClip savemeSFX;

    public GameObject victoryVFX;
    public GameObject landOnGroundVFX;
    public AudioClip landOnGroundSFX;

    public GameObject piggyBank;
    public GameObject crown;
    public GameObject bubble;
    private Transform bubbleTransform;
    /// <summary>
    /// Caches bubble.transform on first read, so later reads reuse the stored Transform.
    /// </summary>
    Transform BubbleTransform
    {
        get
        {
            if(bubbleTransform == null)
            {
                bubbleTransform = bubble.transform;
            }
            return bubbleTransform;
        }
    }

    public GameObject[] windShoes;
    

    public Transform shadowTransform;
    private Transform goTransform;
    /// <summary>
    /// Caches this component's transform on first read, the same way as BubbleTransform.
    /// </summary>
    public Transform GoTransform
    {
        get
        {
            if(goTransform == null)
            {
                goTransform = transform;
            }
            return goTransform;
        }
    }

    /// <summary>
    /// The lateral offset read from the root point on each update; currentRightOffset eases toward
    /// it at rightOffsetSpeed units per second, so a lane change slides instead of snapping.
    /// </summary>
    private float targetRightOffset;
    private float currentRightOffset;
    private float rightOffsetSpeed = 10.0f;
    private Vector3 lastUp;

    System.Random random = new System.Random();

    public void UpdateCharacter(Hero hero, float deltaTime)
    {
        currentRightOffset = Mathf.MoveTowards(currentRightOffset, targetRightOffset, deltaTime * rightOffsetSpeed);
        // IsSlide stays true for as long as the eased offset has not yet reached its target.
        animationController.SetBool("IsSlide", currentRightOffset != targetRightOffset);

        PointTransform rootTransform = hero.CubePosition.RootPoint;

        // Tilts the character near a border. The clamp keeps borderOffset in [0, 5], so
        // persentRotate goes from 1 at the border to 0 at 5 or more units away, and angle =
        // persentRotate × sign × 45. Example: a distance of 2 gives (5 − 2) / 5 = 0.6 and 27
        // degrees; a distance of −1 gives 0.8 and −36 degrees. Unity's Mathf.Sign returns 1 for 0,
        // so a distance of exactly 0 gives +45.
        float borderOffset = Mathf.Clamp(Mathf.Abs(hero.CubePosition.ForwardDistanceToBorder), 0f, distanceFromBorder);
        float persentRotate = (distanceFromBorder - borderOffset) / distanceFromBorder;
        float angle = persentRotate * Mathf.Sign(hero.CubePosition.ForwardDistanceToBorder) * 45f;

        // The tilt is applied about the root's Right axis, on top of the root's own rotation.
        Quaternion rotation = Quaternion.AngleAxis(angle, rootTransform.Right) * rootTransform.Rotation;

        targetRightOffset = rootTransform.RightOffset;
        // The offsets are local to the tilted frame and are rotated by it before the root position
        // is added.
        Vector3 offset = rotation * (Vector3.right * currentRightOffset + Vector3.up * rootTransform.UpOffset);
        GoTransform.position = offset + rootTransform.RootPosition;
        GoTransform.rotation = rotation;

        // Places the shadow in local space at ground level relative to the current height, plus
        // 0.1. Example: a ground level of 0 and a height of 2 put it 1.9 units below the
        // character.
        shadowTransform.localPosition = Vector3.up * (hero.CubePosition.GroundLevel - hero.CubePosition.Height + 0.1f);

        animationController.SetFloat("ForwardSpeed", hero.Speed.ForwardSpeed);
        animationController.SetFloat("ForwardSpeedProgress", hero.Speed.Progress);
        animationController.SetFloat("GravitySpeed", hero.Gravity.GravitySpeed);
        animationController.SetBool("IsOnGround", hero.CubePosition.IsOnGround);
        animationController.SetBool("IsRoll", hero.Collider.IsRoll);
        animationController.SetBool("IsDied", hero.Health.IsDied);

        piggyBank.SetActive(hero.PiggyBank.IsActive);
        crown.SetActive(hero.Crown.IsActive);
        bubble.SetActive(hero.Bubble.IsActive);

        // Checked after the SetActive calls above, so the bubble turns to face the hero camera
        // only while it is shown, using the root point's Up as its up direction.
        if(bubble.activeSelf)
        {
            BubbleTransform.rotation = Quaternion.LookRotation(hero.heroCamera.goTransform.position - BubbleTransform.position, hero.CubePosition.RootPoint.Up);
        }

        // Switches the texture offset on a Material asset, so every renderer sharing that material
        // changes with it.
        coinMaterial.mainTextureOffset = hero.CoinDoubler.IsActive ? coinDoubleOffset : coinDefaultOffset;

        foreach (var shoes in windShoes)
        {
            shoes.SetActive(hero.WindShoesNew.IsActive);    
        }
    }

    public void Jump()
    {
        // Next(0, 3) yields 0, 1 or 2 as the JumpRnd animator parameter; the jump sound is always
        // the same clip.
        int i = random.Next(0, 3);
        animationController.SetFloat("JumpRnd", i);
        animationController.Play("Jump");
        oneShotAudio.PlayOneShot(jumpSFX);
    }

    public void BigJump()
    {
        // Needs at least one clip, because Next(0, 0) returns 0 and indexing an empty array
        // throws.
        int i = random.Next(0, bigJumpSFXs.Length);
        animationController.Play("BigJump");
        oneShotAudio.PlayOneShot(bigJumpSFXs[i]);
    }

    public void FaceJump()
    {
        animationController.Play("FaceJump");
        oneShotAudio.PlayOneShot(faceJumpSFX);
    }

    public void ShiftLeft()
    {
        animationController.Play("ShiftLeft");
        oneShotAudio.PlayOneShot(shiftLeftSFX);
    }

    public void ShiftRight()
    {
        animationController.Play("ShiftRight");
        oneShotAudio.PlayOneShot(shiftRightSFX);
    }

    public void Roll()
    {
        // The same index selects both the RollRnd variant and the clip, so rollSFXs needs at least
        // two entries, and entry i goes with roll variant i.
        int i = random.Next(0, 2);
        animationController.SetFloat("RollRnd", i);
        animationController.Play("Roll");
        oneShotAudio.PlayOneShot(rollSFXs[i]);
    }

    public void PickCoin()
    {
        // Picks one random clip from coinKeepSFXs, which must not be empty, and plays the
        // CoinPickUp state on a separate animator.
        int i = random.Next(0, coinKeepSFXs.Length);
        oneShotAudio.PlayOneShot(coinKeepSFXs[i]);
        coinPickUpVFX.Play("CoinPickUp");
    }

    public void PickClover()
    {
        // The clover, bubble, coin doubler, crown and piggy bank pickups all share bonusPickUpVFX;
        // wind shoes use their own effect object.
        bonusPickUpVFX.SetActive(true);
        oneShotAudio.PlayOneShot(cloverPickUpSFX);
    }

    public void PickBubble()
    {
        bonusPickUpVFX.SetActive(true);
        oneShotAudio.PlayOneShot(bubblePickUpSFX);
    }

    public void PickCoinDoubler()
    {
        bonusPickUpVFX.SetActive(true);
        oneShotAudio.PlayOneShot(coinDoublerPickUpSFX);
    }

    public void PickCrown()
    {
        bonusPickUpVFX.SetActive(true);
        oneShotAudio.PlayOneShot(crownPickUpSFX);
    }

    public void PickPiggyBank()
    {
        bonusPickUpVFX.SetActive(true);
        // Like the coin and big jump sounds, picks one random clip, so the array must not be
        // empty.
        int i = random.Next(0, piggyBankPickUpSFXs.Length);
        oneShotAudio.PlayOneShot(piggyBankPickUpSFXs[i]);
    }

    public void PickWindShoes()
    {
        windShoesPickUpVFX.SetActive(true);
        oneShotAudio.PlayOneShot(windShoesPickUpSFX);
    }

    public void DefaultHit()
    {
        // A frontal hit shows the impact effect, plays its sound and starts the Hit state.
        impactFrontVFX.SetActive(true);
        oneShotAudio.PlayOneShot(impactFrontSFX);
        animationController.Play("Hit");
    }

    public void FallToWater()
    {
        this.fallToWaterVFX.SetActive(true);
        oneShotAudio.PlayOneShot(fallToWaterSFX);
        animationController.Play("FallToWater");
    }

    /// <summary>
    /// Unlike FallToWater, falling from an edge turns on no effect object.
    /// </summary>
    public void FallFromEdge()
    {
        oneShotAudio.PlayOneShot(fallFromEdgeSFX);
        animationController.Play("EdgeFall");
    }

    public void DefaultObstacleRemove()
    {
        oneShotAudio.PlayOneShot(defaultObstacleRemoveSFX);
        defaultObstacleRemoveVFX.SetActive(true);
    }

    public void LandOnGround()
    {
        landOnGroundVFX.SetActive(true);
        oneShotAudio.PlayOneShot(landOnGroundSFX);
    }

    public void SaveMe()
    {
        savemeObstacleRemoveVFX.SetActive(true);
        oneShotAudio.PlayOneShot(savemeSFX);
    }

    /// <summary>
    /// Returns the animator to the Run state, for example after a hit or a fall.
    /// </summary>
    public void RestoreRun()
    {
        animationController.Play("Run");
    }

    public void Victory()
    {
        victoryVFX.SetActive(true);
        animationController.Play("Victory");
    }
    #endregion

    /// <summary>
    /// The distance from a border, in units, over which the tilt in UpdateCharacter ramps from 0 to
    /// 45 degrees.
    /// </summary>
    private const float distanceFromBorder = 5f;
}
