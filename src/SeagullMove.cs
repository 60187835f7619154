/*
 * Bobs the object up and down between heights 1.0 and 2.0, moving 0.03 units each frame while the
 * game is not paused.
 */
using UnityEngine;

public class SeagullMove : MonoBehaviour {

    int direction = 1;
    /// <summary>
    /// True while rising; it turns false once y reaches 2.0 and true again once y falls to 1.0.
    /// </summary>
    bool upDownFlag = true;

    void Update () {

        // The steps ignore deltaTime, so without this check the object would keep moving while
        // paused.
        if(Time.timeScale != 0) //Time.timeScale이 0이 아닐때
        {
            if (upDownFlag)
            {
                // From y 1.0, it takes 34 frames to reach 2.02 and turn back.
                transform.position += new Vector3(0, 0.03f * direction, 0);

                if (transform.position.y >= 2.0f)
                {
                    upDownFlag = false;
                }
                if (transform.position.y >= 2.0f)
                {
                    if (transform.position.y <= 1.0f)
                    {
                        direction *= (-1);
                    }
                }

            }
            else
            {
                transform.position += new Vector3(0, -0.03f * direction, 0);

                if (transform.position.y <= 1.0f)
                {
                    upDownFlag = true;
                }
                if (transform.position.y >= 2.0f)
                {
                    if (transform.position.y <= 1.0f)
                    {
                        direction *= (-1);
                    }
                }

            }
        }

    }
}
