/*
 * Makes the object hop at random intervals: Update starts the Jump coroutine whenever isJumpFlag
 * is set, and the coroutine clears the flag so only one runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMove : MonoBehaviour
{
    private Animator anim;
    private bool isJumpFlag = true;
    // Start is called before the first frame update
    void Start()
    {
        anim = this.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        if (isJumpFlag)
        {
            StartCoroutine(Jump());
        }
    }

    IEnumerator Jump()
    {
        isJumpFlag = false;
        if(Time.timeScale != 0.0f)
        {
            anim.SetTrigger("Jump");
            gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 3, ForceMode.Impulse);
        }
        
        // The int overload excludes the upper bound, so the wait is 3, 4 or 5 seconds.
        float ranTime = Random.Range(3, 6);
        yield return new WaitForSeconds(ranTime);
        isJumpFlag = true;

    }
}
