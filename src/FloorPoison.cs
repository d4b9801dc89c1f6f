/*
 * A spinning, falling poison hazard that bursts when it enters a trigger or nears the ground.
 * Trigger contact hurts the player unless the player is shielding. MoveSide knocks it aside and
 * shuts off contact, and Effect plays the attached break effect and sound on each burst.
 */
using DG.Tweening;
using UnityEngine;

public class FloorPoison : Floor
{
    private FloorBreakEffect effect;
    [HideInInspector] public new Rigidbody2D rigidbody2D;
    [HideInInspector] public new Transform transform;

    private Collider2D collider2D;
    private bool isDontExplosion;

    protected override void Awake()
    {
        base.Awake();

        effect = GetComponent<FloorBreakEffect>();
        transform = GetComponent<Transform>();
        rigidbody2D = GetComponent<Rigidbody2D>();
        collider2D = GetComponentInChildren<Collider2D>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // The collider is not checked, so entering any trigger counts as contact.
        if (isDontExplosion) return;

        if (PlayerController.Instance.isShielding)
            return;

        // Destroy takes effect at the end of the frame, so Effect and the calls below still run
        // with this object's position.
        Destroy(gameObject);
        Effect();
        UIGameManager.Instance.HitCharacter();
        UIGameManager.Instance.HitBloodScreen();
        GameManager.Instance.ShakeRotateCamera(2.5f, 0.4f);
    }

    public void MoveSide()
    {
        rigidbody2D.velocity = Vector3.up * 4;
        transform.DOMoveX(Random.Range(0, 2) != 0 ? 2.25f : -2.25f, 0.7f);
        // Only the trigger path checks this flag, so a deflected hazard still bursts through the
        // ground check in FixedUpdate.
        isDontExplosion = true;
        collider2D.enabled = false;

        GameManager.Instance.ShieldEffect(transform.position - new Vector3(0, spriteRenderer[0].bounds.size.y / 2, 0));
    }

    private void Update()
    {
        transform.Rotate(0, 0, 60 * Time.deltaTime);
    }

    private void FixedUpdate()
    {
        Vector3 pos = transform.position;

        // Position minus half the first sprite's height; once that drops below -2.9 the hazard
        // bursts with a camera shake but does not hurt the player.
        if (pos.y - spriteRenderer[0].bounds.size.y / 2 < -2.9f)
        {
            Destroy(gameObject);
            Effect();
            GameManager.Instance.ShakeRotateCamera(2.5f, 0.4f);
        }
    }

    private void Effect()
    {
        if (effect)
        {
            effect.BrokenEffect();
            effect.BrokenSound();
        }
    }
}
