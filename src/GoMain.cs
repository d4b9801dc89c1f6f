/*
 * Loads the MainUI scene in the background at start and holds its activation until layer 0 of the
 * opening Animator finishes its current state, then lets the scene switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoMain : MonoBehaviour
{
    [SerializeField]
    private Animator openingAnim;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("====> GoMain.Start");
        StartCoroutine(SceneLoad());
    }
  

    IEnumerator SceneLoad()
    {
        //비동기로 Scene 
        AsyncOperation ao = SceneManager.LoadSceneAsync("MainUI");
        // With activation held, the new scene stays loaded but inactive while the opening
        // animation plays.
        ao.allowSceneActivation = false;

        while (true)
        {
            AnimatorStateInfo info = openingAnim.GetCurrentAnimatorStateInfo(0);

            if(info.normalizedTime >= 1)
            {
                ao.allowSceneActivation = true;
                // The loop ends right after releasing activation; the coroutine does not wait for
                // the load to complete.
                break;
            }
            yield return null;
        }
    }
}
