/*
 * Runs the slash spawned by PlayerController's slide-jump skill. While alive, it blocks touches,
 * pauses building spawns, can take the camera and flies upward, spending an HP budget on each
 * floor it enters. It ends after 0.6 s or when the budget runs out. SelfDie then puts the hidden
 * player back just under it, restores the camera, sprites and spawns, attacks the floors above and
 * destroys itself.
 */
using UnityEngine;

public class SkillSlash : MonoBehaviour
{
    [HideInInspector]
    public Transform transform;

    /// <summary>
    /// The remaining budget; SetHp replaces the default of 30 with the full starting amount.
    /// </summary>
    private BigInteger myHp = 30;
    private BigInteger startHp = 0;
    public bool followCamera;

    public float speedPerSec = 30f;
    private bool isDie;

    void Awake()
    {
        transform = GetComponent<Transform>();
    }

    void OnEnable()
    {
        UIGameManager.Instance.TouchBlockOn();
        // The slash ends after 0.6 s even if its budget remains; at 30 units a second it covers
        // about 18 units by then.
        Invoke("SelfDie", 0.6f);
        if (followCamera)
        {
            CameraFollow.Instance.targetTrans = this.transform;
        }

        BuildingManager.Instance.buildingSpawnPause = true;
    }

    void SelfDie()
    {
        isDie = true;
        UIGameManager.Instance.TouchBlockOff();
        if (followCamera)
        {
            CameraFollow.Instance.targetTrans = PlayerController.Instance.transform;
        }

        // 공중으로 끌어올림
        PlayerController.Instance.character.collider2D.isTrigger = false;
        PlayerController.Instance.character.rigidbody2D.isKinematic = false;
        PlayerController.Instance.character.rigidbody2D.velocity = Vector3.up * 3;
        PlayerController.Instance.character.InAir();
        // The player reappears 1.5 units below the slash.
        PlayerController.Instance.transform.position = transform.position - (Vector3.up * 1.5f);

        var ren = PlayerController.Instance.spriteRenderers;
        for (int i = 0; i < ren.Length; i++)
            ren[i].color = new Color(1, 1, 1, 1);

        PlayerController.Instance.GhostOn();
        // Invoked by name on PlayerController, so the trails stay on for 1.5 s.
        PlayerController.Instance.Invoke("GhostOff", 1.5f);

        BuildingManager.Instance.buildingSpawnPause = false;

        GameManager.Instance.HitParticle(transform.position, Quaternion.identity);
        PlayerController.Instance.AttackFloorRayCast();

        Destroy(gameObject);
    }

    void FixedUpdate()
    {
        transform.Translate(Vector3.up * speedPerSec * Time.fixedDeltaTime);
    }

    public void SetHp(BigInteger hp)
    {
        startHp = myHp = hp;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        Floor floor = col.GetComponentInParent<Floor>();

        // Floors met after the slash has ended, before it is destroyed, are not hit again.
        if (floor == null || isDie)
            return;

        // Each floor costs nowHp + 1. With a budget of 800, a floor at nowHp 99 leaves 700 and is
        // hit with the full startHp of 800. If the budget cannot cover the cost, the floor gets
        // what is left and the slash ends.
        if (myHp >= floor.nowHp + 1)
        {
            myHp -= floor.nowHp + 1;
            PlayerController.Instance.FloorAttack(floor, startHp);
        }
        else
        {
            PlayerController.Instance.FloorAttack(floor, myHp);
            SelfDie();
        }
    }
}
