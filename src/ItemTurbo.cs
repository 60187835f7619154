/*
 * A pickup that moves along its local forward axis each frame at a randomized speed and removes
 * itself once its z position drops below -3. Start finds the player's controller through the main
 * camera's follow target and sets shared boost amounts for the selected character. When the player
 * touches it, it plays a sound and raises the controller's fever count up to five, adding the
 * boost to forward speed and acceleration each time. It then shows the fever banner, styled by the
 * count, and restarts the controller's buster timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTurbo : MonoBehaviour
{
    public NejikoController controller;
    public SimpleFollow simpleFollow;
    public float speed = 5f;

    /// <summary>
    /// These are static, so every turbo item shares them, and each item's Start rewrites them for
    /// the current character.
    /// </summary>
    public static float addSpeedZ;
    public static float addAccelerationZ;

    private void Start()
    {
        simpleFollow = Camera.main.GetComponent<SimpleFollow>();
        controller = simpleFollow.target.GetComponent<NejikoController>();

        float speedMode = Random.Range(0.0f, 3.0f);
        // For example, with speed 5 and speedMode 2, the final speed falls between 3 and 7.
        speed = Random.Range(speed - speedMode, speed + speedMode);

        if (CharacterSelect.charNum == 1)
        {
            addSpeedZ = 3;
            addAccelerationZ = 6;
        }
        else if (CharacterSelect.charNum == 2)
        {
            addSpeedZ = 2;
            addAccelerationZ = 5;
        }
        else
        {
            addSpeedZ = 2.5f;
            addAccelerationZ = 5.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        if (transform.position.z < -3)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            hit.gameObject.SendMessage("CallItemEffectSound", 2);
            // Destroy takes effect only after this frame, so the rest of this handler still runs.
            Destroy(gameObject);
            // At count five the boost stops stacking, but the banner and timer below still
            // refresh.
            if (controller.feverCnt < 5)
            {
                controller.feverCnt += 1;
                controller.speedZ += addSpeedZ;
                controller.accelerationZ += addAccelerationZ;
            }

            controller.feverImg.gameObject.SetActive(true);
            if (controller.feverCnt == 1)
            {
                controller.feverText.text = "buster! x " + "<color=#ffa500ff><b><size=15>" + controller.feverCnt + "</size></b></color>";
            }
            else if (controller.feverCnt == 2)
            {
                controller.feverText.text = "buster! x " + "<color=#800080ff><b><size=16>" + controller.feverCnt + "</size></b></color>";
            }
            else if (controller.feverCnt == 3)
            {
                controller.feverText.text = "buster! x " + "<color=#a52a2aff><b><size=17>" + controller.feverCnt + "</size></b></color>";
            }
            else if (controller.feverCnt == 4)
            {
                controller.feverText.text = "buster! x " + "<color=#ff00ffff><b><size=18>" + controller.feverCnt + "</size></b></color>";
            }
            else if (controller.feverCnt == 5)
            {
                controller.feverText.text = "buster! x " + "<color=#ff0000ff><b><size=19>" + controller.feverCnt + "</size></b></color>";
            }

            controller.busterTime = Time.time;

        }
    }
}
