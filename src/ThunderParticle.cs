/*
 * Splits a thunder effect into separate public calls, each passed to the game's singletons: camera
 * shake and sound, spawned bomb and dust objects, screen flashes, and player tinting.
 */
using UnityEngine;

public class ThunderParticle : MonoBehaviour
{
    [SerializeField]
    private GameObject thunderBombSrc;
    [SerializeField]
    private GameObject thunderDustSrc;

    public void ThunderBomb()
    {
        GameManager.Instance.ShakeRotateCamera(15f, 0.7f);
        AudioManager.Instance.PlaySFX("player_skill_thunder_bomb");
        // The bomb appears 0.8 units above this object, and the floor raycast attack runs right
        // after the bomb is spawned.
        Instantiate(thunderBombSrc, transform.position + Vector3.up * 0.8f, Quaternion.identity);
        PlayerController.Instance.AttackFloorRayCast(3.0, 1.5f);
    }
    public void ThunderDust()
    {
        Vector3 dustPos = Camera.main.transform.position;
        // Setting z to 0 places the dust on the z 0 plane at the camera's x and y, rotated -90
        // degrees about z.
        dustPos.z = 0.0f;
        Instantiate(thunderDustSrc, dustPos, Quaternion.Euler(0, 0, -90f));
    }
    public void Blink()
    {
        UIGameManager.Instance.FlashScreen(0.2f, 0.2f);
    }
    public void BlinkShort()
    {
        UIGameManager.Instance.FlashScreen(0.15f, 0.08f);
    }
    public void OnCharacterBlink()
    {
        PlayerController.Instance.CharacterBlink();
    }
    public void OnCharacterWhite()
    {
        PlayerController.Instance.SetCharacterWhite(1f);
    }
}
