/*
 * Shows wings only for the pegasus pet: otherwise the object disables itself when enabled. Each
 * frame it plays "Off" while the player jumps and "Play" otherwise.
 */
using UnityEngine;

public class WingControl : MonoBehaviour
{
    private Animator anim;

    private void OnEnable()
    {
        if (PlayerInfo.Instance.myData.myPet != EPet.PEGASUS)
        {
            gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void LateUpdate()
    {
        if (PlayerController.Instance.character.isJump)
        {
            anim.Play("Off");
        }
        else
        {
            anim.Play("Play");
        }
    }
}
