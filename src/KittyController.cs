/*
 * Drives the player character: health, death, revival, the ultimate attack and the arrow cycle. A
 * press pops an arrow from the pool, and while it is held each Update makes it follow the bow bone
 * and KittyAim's bow direction. Release fires it and starts a cooldown timer that re-enables
 * shooting, plus an earlier timer that tweens the arrow bone back to full scale. The canShoot,
 * IsAlive and isTempImmortal flags are shared across these paths. Death raises game over and sends
 * tracking; ActionResume triggers Resurrect.
 */
using Assets.Scripts.Actions;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

[RequireComponent(typeof(KittyAim))]
public class KittyController : MonoBehaviour {

	[SerializeField]
	private SkeletonAnimation kittySkeleton;

	[SerializeField]
	private ParticleSystem resurectionEffect;

	[SerializeField]
	private ParticleSystem ultimateEffect;

	[SerializeField]
	private ParticleSystem destroyerDeathEffect;

	[Header("Arrow")]
	[SpineBone(dataField: "skeletonAnimation")]
	[SerializeField]
	private string bowBoneName;
	[SpineBone(dataField: "skeletonAnimation")]
	[SerializeField]
	private string arrowBoneName;

	[Header("Animation")]
	[SpineAnimation(dataField: "skeletonAnimation")]
	public string idleAnimName = "Idle";
	[SpineAnimation(dataField: "skeletonAnimation")]
	public string stringAnimName = "String";
	[SpineAnimation(dataField: "skeletonAnimation")]
	public string deathAnimName = "String";

	private KittyAim kittyAim;
	private Bone arrowBone;
	private Bone bowBone;
	private Arrow currentArrow;
	private bool canShoot;
	private Tween arrowReloadTween;
	private float cooldownAnimTime = 0.2f;

	private MaterialPropertyBlock kittyMaterialBlock;
	private MeshRenderer kittyMesh;

	private bool isMouseDown;
	private bool isArrowDeployed;

	public bool IsAlive { get; set; }
	private bool isTempImmortal;
	private int health;
	/// <summary>
	/// Reset in Awake and raised in Resurrect; counts revives in the current action scene.
	/// </summary>
	private int revivedThisSession = 0;

	private void Awake() {
		// Game.Roots.ActionRoot must already be set when this Awake runs, because this line and
		// the health read both go through it.
		Game.Roots.ActionRoot.Kitty = this;
        revivedThisSession = 0;

		kittyAim = GetComponent<KittyAim>();
		kittyMesh = kittySkeleton.GetComponent<MeshRenderer>();

		kittyMaterialBlock = new MaterialPropertyBlock();
		kittyMaterialBlock.SetColor("_Color", Color.white);
		kittyMesh.SetPropertyBlock(kittyMaterialBlock);

		resurectionEffect.Stop(true);
		ultimateEffect.Stop(true);
		destroyerDeathEffect.Stop(true);

		bowBone = kittySkeleton.Skeleton.FindBone(bowBoneName);
		arrowBone = kittySkeleton.Skeleton.FindBone(arrowBoneName);

		health = Game.Roots.ActionRoot.Data.KittyStartingHealth;
		// A starting health of zero or less leaves the kitty dead from the start, which blocks
		// deploying and firing arrows.
		IsAlive = health > 0;
		Game.Events.KittyActiveOrRevived.Invoke();

		canShoot = true;
		
		Game.InputHandler.OnDownSignal.Listen(OnMouseDown);
		Game.InputHandler.OnUpSignal.Listen(OnMouseUp);
		Game.Events.ActionResume.Listen(Resurrect);
	}

    public void FakeAim(Vector2 direction) {
	    kittyAim.FakeAim(direction);
    }

    public int GetRevivesAmountForThisSession()
    {
        return revivedThisSession;
    }

    /// <summary>
    /// Tweens only the red channel and writes it to all three channels, so the fill is grey;
    /// Color.black goes from white to black over the duration, and the block is reapplied on every
    /// tween update.
    /// </summary>
    public void FillSkeleton(Color pColor, float pDuration)
    {
        kittyMaterialBlock.SetColor("_Color", Color.white);
        DOTween.To(() => kittyMaterialBlock.GetColor("_Color").r, x =>
        {
            kittyMaterialBlock.SetColor("_Color", new Color(x, x, x));
        }, pColor.r, pDuration).OnUpdate(() =>
        {
            kittyMesh.SetPropertyBlock(kittyMaterialBlock);
        });
    }

	private void Update() {
		if (Game.TimeScale.GetScale(TimeScaleLayer.Common) == 0) {
			return;
		}
		UpdateArrow();

		// While the pointer stays down, deploy is retried every frame, so a new arrow appears as
		// soon as the cooldown ends.
		if (isMouseDown) {
			DeployArrow();
		}
	}

	public void OnMouseDown(Vector3 point) {
		if (Game.TimeScale.GetScale(TimeScaleLayer.Common) == 0) {
			return;
		}
		isMouseDown = true;
		DeployArrow();
	}

	public void OnMouseUp(Vector3 point) {
		// The held flag is cleared before the pause check, so a release during pause still stops
		// the Update retries, although no arrow is fired.
		isMouseDown = false;
		if (Game.TimeScale.GetScale(TimeScaleLayer.Common) == 0) {
			return;
		}
		FireArrow();
	}

	private void DeployArrow() {
		// isArrowDeployed blocks a second pool pop while an arrow is held; only FireArrow clears
		// it.
		if (!canShoot || isArrowDeployed || !IsAlive) {
			return;
		}

		isArrowDeployed = true;
		currentArrow = Game.PoolManager.Pop<Arrow>(ObjectPoolName.Arrow);
		currentArrow.Initialize(bowBone.GetWorldPosition(kittySkeleton.transform), kittyAim.GetBowDir());
		SetAnimation(stringAnimName);

		// Shrinks the arrow bone to half width and zero height; AnimateArrowReload grows it back,
		// and killing the old reload tween keeps it from overwriting these values.
		arrowBone.ScaleX = 0.5f;
		arrowBone.ScaleY = 0f;
		arrowReloadTween.Kill();
	}

	public void UpdateArrow() {
		if (!canShoot || currentArrow == null || !IsAlive) {
			return;
		}
		currentArrow.Follow(bowBone.GetWorldPosition(kittySkeleton.transform), kittyAim.GetBowDir());
	}

	private void FireArrow() {
		if (!canShoot || currentArrow == null || !IsAlive) {
			return;
		}
		isArrowDeployed = false;

		currentArrow.Fire(kittyAim.GetBowDir());
		currentArrow = null;
		SetAnimation(idleAnimName, true);

		canShoot = false;
		// Both timers run on the common layer. Shooting returns after KittyShootCooldown, and the
		// reload animation starts cooldownAnimTime earlier so that it ends with the cooldown; for
		// example, a cooldown of 0.5 starts the reload at 0.3.
		Game.TimerManager.Start(Game.Roots.ActionRoot.Data.KittyShootCooldown, OnCooldownEnded, TimeScaleLayer.Common).SetLayer(TimeScaleLayer.Common);
		Game.TimerManager.Start(Game.Roots.ActionRoot.Data.KittyShootCooldown - cooldownAnimTime, AnimateArrowReload, TimeScaleLayer.Common).SetLayer(TimeScaleLayer.Common);

		Game.Events.KittyShooted.Invoke();

		Game.AudioManager.PlaySound(AudioId.Meomi_Shoot_Bow_VO, 1);
	}

	private void OnCooldownEnded()
	{
		canShoot = true;
	}

	private void AnimateArrowReload() {
		arrowReloadTween = DOTween.Sequence()
									.Append(DOTween.To(() => arrowBone.ScaleY, x => arrowBone.ScaleY = x, 1, cooldownAnimTime).SetEase(Ease.OutBack))
									.Join(DOTween.To(() => arrowBone.ScaleX, x => arrowBone.ScaleX = x, 1, cooldownAnimTime).SetEase(Ease.OutBack));
	}

    public void PlayDestroyerDeathEffect()
    {
        destroyerDeathEffect.Play(true);
        FillSkeleton(Color.black, Game.Roots.ActionRoot.Data.ShowReviveDelay);
    }

    public void TakeDamage(AEnemy enemy) {
        // Damage is ignored during temporary immunity, debug immortality or after death; otherwise
        // each hit costs one health and reaching zero calls Kill.
        if (isTempImmortal)
            return;

	    if (Game.Roots.ActionRoot.DebugSettings.IsImmortal) {
		    return;
	    }

	    if (!IsAlive) {
		    return;
	    }
		health--;
		if (health <= 0) {
			Kill(enemy);
		}
	}

	public void Kill(AEnemy enemy = null)
	{
		if (isTempImmortal)
			return;

		if (Game.Roots.ActionRoot.DebugSettings.IsImmortal) {
			return;
		}

		if (!IsAlive) {
			return;
		}

		// Clearing IsAlive first makes repeated Kill or TakeDamage calls return early, so game
		// over and the tracking sends happen once per death.
		IsAlive = false;
		Game.Events.KittyWasDamaged.Invoke();

        // A null enemy, as with the default argument, plays the plain death animation.
        if (enemy != null && enemy.EnemyData.Type == EnemyType.Destroyer)
        {
            PlayDestroyerDeathEffect();
        }
        else
        {
            kittySkeleton.AnimationName = deathAnimName;
        }
		Game.AudioManager.PlaySound(AudioId.Meomi_Defeated_VO, 1);
		Game.Events.ActionGameOver.Invoke();
		Game.Tracking.BlobKiller.Send(enemy);
		Game.Tracking.HasMeomiWhenDead.Send(Game.Settings.ColaAmount > 0);
		Game.Settings.SessionsPlayed++;
		Game.Tracking.WaveKiller.Send(Game.Roots.ActionRoot.SpawnManager.CurrentWave.Index);
		Game.Tracking.BlockKiller.Send(Game.Roots.ActionRoot.SpawnManager.CurrentBlockIndex);
	}


	/// <summary>
	/// Resurrect clears the field without score or combo and grants one second of immunity so the
	/// revived kitty is not hit at once.
	/// </summary>
	private void Resurrect() {
        revivedThisSession++;
        isTempImmortal = true;

		resurectionEffect.Play(true);
        Game.Roots.ActionRoot.SpawnManager.KillAll( ComboAllowedCheck.forbidCombo, ScoreCheck.forbidAddScore, EnemyMeomiImmunityCheck.respectImmunity);
        Game.AudioManager.PlaySound(AudioId.Kitty_Revive, 1);
		FillSkeleton(Color.white, 0.3f);
        kittySkeleton.AnimationName = idleAnimName;
		// Health and IsAlive are restored as in Awake, and canShoot is set true even if a cooldown
		// timer is still pending.
		health = Game.Roots.ActionRoot.Data.KittyStartingHealth;
		IsAlive = health > 0;

		Game.Events.KittyActiveOrRevived.Invoke();
        Game.Events.KittyRevived.Invoke();
        canShoot = true;

        Game.TimerManager.Start(1, () => {
            isTempImmortal = false;
        }, TimeScaleLayer.Common);
	}

	/// <summary>
	/// Returns the effect duration, and every timing below is a fraction of it; with a 2 second
	/// effect, shooting, immunity and enemy speed return at 0.4, and the shake and zoom start at
	/// 0.46.
	/// </summary>
	public float UltimateAttack()
    {
        isTempImmortal = true;
        canShoot = false;
        PlayUltimateAttackSound();

        // Slows the enemy layer to 5 percent at once; the timer below restores it to 1 over 0.5.
        Game.TimeScale.SetScale(TimeScaleLayer.Enemy, 0.05f, 0);
		ultimateEffect.Play(true);

        Camera.main.DOShakePosition(0.07f * ultimateEffect.main.duration, 0.5f, 15, 90f, true)
                   .SetDelay(0.23f * ultimateEffect.main.duration);

        // Zooms in by 0.7 relatively, then the completion callback zooms out by the same amount,
        // so the orthographic size ends where it began.
        Camera.main.DOOrthoSize(-0.7f, 0.04f * ultimateEffect.main.duration)
                   .SetRelative(true)
                   .SetDelay(0.23f * ultimateEffect.main.duration)
                   .OnComplete(() => {
                       Camera.main.DOOrthoSize(0.7f, 0.025f * ultimateEffect.main.duration).SetRelative(true);
                   });

        // The timer is moved to the Unscaled layer after it starts. When it fires it ends
        // immunity, restores enemy speed and kills all enemies with score allowed and combo
        // without text.
        Game.TimerManager.Start(0.2f * ultimateEffect.main.duration, () => {
            canShoot = true;
            isTempImmortal = false;
            Game.TimeScale.SetScale(TimeScaleLayer.Enemy, 1f, 0.5f);
            Game.AudioManager.PlaySound(AudioId.Meomi_Attack_Effect, 1);
            Game.Roots.ActionRoot.SpawnManager.KillAll( ComboAllowedCheck.allowComboNoText, ScoreCheck.allowAddScore, EnemyMeomiImmunityCheck.respectImmunity);
        }, TimeScaleLayer.Common).SetLayer(TimeScaleLayer.Unscaled);

        return ultimateEffect.main.duration;
    }

    void PlayUltimateAttackSound() {
        Game.AudioManager.PlaySound(AudioId.Meoki_Attack_VO, 1);
    }

    public void SetAnimation(string animationName, bool loop = false) {
		kittySkeleton.loop = loop;
		kittySkeleton.AnimationName = animationName;
	}

    /// <summary>
    /// Plays the animation and moves the aim as a press would, without popping or firing an arrow.
    /// </summary>
    public void FakePointerDown(Vector3 point) {
	    SetAnimation(stringAnimName);
	    kittyAim.OnPointerDown(point);
    }
    
    public void FakePointerUp(Vector3 point) {
	    SetAnimation(idleAnimName, true);
	    kittyAim.OnPointerUp(point);
	}
}
