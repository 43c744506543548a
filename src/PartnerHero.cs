/*
 * Animates a partner and reports its shots. Awake matches each partner object to its Partner data
 * by name, and the attack animation starts at a random phase. The public PlayShotSound and Attack
 * calls play the shot and send the partner's damage as a PartnerAttack message. A Quick Fire
 * booster, whether already active at Start or switched later by messages, doubles the animation
 * speed and changes the overlay and projectile color.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartnerHero : Creature
{
    Animator animator = null;
    AudioSource audioSource = null;
    Partner partner;

    public enum EState 
    { 
        Idle, 
        Attack 
    };

    public PartnerHero()
    {}

    public override void Awake()
    {
        base.Awake();

        animator = GetComponent<Animator>();

        // The GameObject's name must equal some partner's Type as text; with no match, List.Find
        // returns null and partner is left null.
        partner = RootGame.Instance.partnersList.Find(p => p.Type.ToString() == gameObject.name);

        imgProjectile = gameObject.FindInTree<Image>("Projectile");

        imgQuickFireEffect = gameObject.FindInTree<Image>("IMG_QuickFireEffect");
        quickFireEffectAnimator = imgQuickFireEffect.GetComponent<Animator>();
    }

    public override void Start()
    {
        base.Start();

        RootGame.Instance.OnAction += HandleOnAction;

        audioSource = GetComponent<AudioSource>();


        imgQuickFireEffect.enabled = false;
        // The random start phase keeps several partners' overlays from animating in step.
        quickFireEffectAnimator.Play("QuickFireEffect", 0, UnityEngine.Random.value);

        // Picks up a booster that was already running before this partner started.
        if (Booster.partnersQuickFireDamageMultiplier > 1f)
            SetQuickFireBoosterEffect(true);
    }

    public override void OnApplicationPause(bool paused)
    {
        base.OnApplicationPause(paused);

        // audioSource is only fetched in Start, so this checks for a pause that arrives before
        // then.
        if (audioSource)
            audioSource.Stop();
    }

    public void OnEnable()
    {
        // Restarts the attack clip at a random point each time the object is enabled.
        animator.Play("Attack", 0, UnityEngine.Random.value);
    }

    public EState State
    {
        // Unlike Hero, the animator value is the pose alone, with no weapon offset.
        get { return (EState)animator.GetInteger("State"); }
        set { animator.SetInteger("State", (int)value); }
    }

    public float AnimationLength
    {
        get { return animator.GetCurrentAnimatorStateInfo(0).length; }
    }

    public float AnimatorSpeed
    {
        set { animator.speed = value; }
        get { return animator.speed; }
    }

    public override void Update()
    {
        base.Update();
    }

    void HandleOnAction(object sender, GameActionArgs e)
    {
        if (e.Message == EMessage.BoosterQuickFireActivated)
        {
            SetQuickFireBoosterEffect(true);
        }
        else if (e.Message == EMessage.BoosterQuickFireDeactivated)
        {
            SetQuickFireBoosterEffect(false);
        }
    }

    void SetCorrectScreenChanges()
    {
        gameObject.transform.localScale = new Vector2(gameObject.transform.localScale.x * RootGame.Instance.ScreenInfo.ScreenRatioScaleMultiplier, gameObject.transform.localScale.y * RootGame.Instance.ScreenInfo.ScreenRatioScaleMultiplier);
    }

    public void PlayShotSound()
    {
        if (partner.isOwned)
        {
            if (RootGame.Instance.State == global::EState.Game || RootGame.Instance.State == global::EState.ThophyNotification)
            {
                if (RootGame.Instance.CenterState == RootGame.ECenterState.Combat)
                {
                    // Pitch varies randomly between 0.9 and 1.1 on each shot.
                    audioSource.pitch = 1 + UnityEngine.Random.Range(-0.1f, 0.1f);
                    audioSource.Play();
                }
            }
        }
    }

    public void Attack()
    {
        RootGame.Instance.Notify(EMessage.PartnerAttack, partner.Damage, null);
    }

    Image imgProjectile;
    Image imgQuickFireEffect;
    Animator quickFireEffectAnimator;

    public void SetQuickFireBoosterEffect(bool enabled)
    {
        // Double speed runs twice as many attack cycles per second.
        animator.speed = enabled ? 2f : 1f;
        imgQuickFireEffect.enabled = enabled;
        imgProjectile.color = enabled ? Color.white : Color.red;
    }
}
