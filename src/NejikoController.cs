/*
 * Controls the runner: it accelerates forward up to speedZ, slides between five lanes, jumps, and
 * loses a life when it hits objects tagged Robo. Input comes from the arrow keys and space, or
 * from the buttons wired by SimpleFollow. Character 4 flies instead: it ignores gravity, stays at
 * height 0, and at a random distance halts (FlyOver) until Jump restarts it. Items call
 * CallItemEffectSound by message, and busterTimeCheck removes fever speed boosts after five
 * seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class NejikoController : MonoBehaviour
{
    /// <summary>
    /// Lanes run from -2 to 2 and are one unit wide, so lane n is centred on x = n.
    /// </summary>
    const int MinLane = -2;
    const int MaxLane = 2;
    const float LaneWidth = 1.0f;
    const int DefaultLife = 3;
    const float StunDuration = 0.5f;

    /// <summary>
    /// Static so items can append to it; it is cleared in Start for each new run.
    /// </summary>
    public static List<string> answerList = new List<string>();

    CharacterController controller;
    Animator animator;
    Vector3 moveDirection = Vector3.zero;
    int targetLane;
    int life = DefaultLife;
    float recoverTime = 0.0f;

    public float gravity;
    public float speedZ;
    public float speedX;
    public float speedJump;
    public float accelerationZ;
    public float busterTime;

    private AudioSource EffectCtrlSource;
    public AudioClip jumpSound;
    public AudioClip ctrlSound;
    private AudioSource EffectGameSource;
    public AudioClip damageSound;
    public AudioClip itemSound;
    public AudioClip busterItemSound;
    public AudioClip bigItemSound;
    public AudioClip coinItemSound;
    public Text feverText;
    public Image feverImg;
    public int feverCnt;

    bool isChickenFlyOverFIX;
    bool isChickenFlyOver;

    int stopPointZ;

    public int Life()
    {
        return life;
    }

    public bool IsStun()
    {
        // Also true once life is 0, so a dead player stays frozen and ignores input.
        return recoverTime > 0.0f || life <= 0;
    }
    void Start()
    {
        feverImg = GameObject.FindWithTag("FEVERIMAGE").GetComponent<Image>();
        feverImg.gameObject.SetActive(false);
        feverText = GameObject.FindWithTag("FEVERTEXT").GetComponent<Text>();
        feverText.text = string.Empty;
        animator = GetComponent<Animator>();
        controller = GetComponent<CharacterController>();
        answerList.Clear();
        EffectCtrlSource = GetComponent<AudioSource>();
        EffectGameSource = GetComponent<AudioSource>();
        if (CharacterSelect.charNum == 4)
        {
            animator.SetTrigger("FlyStart");
        }
        // The int overload gives a first stop point between 10 and 299.
        stopPointZ = UnityEngine.Random.Range(10, 300);
    }
   
    void Update()
    {

        if(Input.GetKeyDown("left"))
        {
            MoveToLeft();
        }
        if (Input.GetKeyDown("right"))
        {
            MoveToRight();
        }
        if (Input.GetKeyDown("space"))
        {
            Jump();
        }

        if (IsStun())
        {
            // Forward and sideways velocity is zeroed while the stun timer runs down; vertical
            // velocity is kept, so gravity still applies.
            moveDirection.x = 0;
            moveDirection.z = 0;
            recoverTime -= Time.deltaTime;
            if(CharacterSelect.charNum == 4 && isChickenFlyOver == true)
            {
                animator.SetTrigger("Idle");
            }
        }
        else
        {
            // Forward speed grows by accelerationZ per second and is clamped to 0..speedZ, so
            // setting speedZ to 0 stops forward motion.
            float acceleratedZ = moveDirection.z + (accelerationZ * Time.deltaTime);
            moveDirection.z = Mathf.Clamp(acceleratedZ, 0, speedZ);
            // Sideways speed is proportional to the distance left to the lane: with targetLane 1
            // and x 0.25, ratioX is 0.75, so the speed shrinks as the lane is approached.
            float ratioX = (targetLane * LaneWidth - transform.position.x) / LaneWidth;
            moveDirection.x = ratioX * speedX;
        }

        if (CharacterSelect.charNum != 4)
        {
            moveDirection.y -= gravity * Time.deltaTime;

            Vector3 globalDirection = transform.TransformDirection(moveDirection);
            controller.Move(globalDirection * Time.deltaTime);

            if (controller.isGrounded)
            {
                moveDirection.y = 0.0f;
            }
            animator.SetBool("Run", moveDirection.z > 0.0f);
        }
        else if(CharacterSelect.charNum == 4)
        {
            Vector3 globalDirection = transform.TransformDirection(moveDirection);
            controller.Move(globalDirection * Time.deltaTime);
            animator.SetBool("Fly", moveDirection.z > 0.0f);
            // Character 4 gets no gravity and is pinned to height 0 after each move.
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0, gameObject.transform.position.z);

        }

        busterTimeCheck();

        if(CharacterSelect.charNum == 4)
        {
            // isChickenFlyOverFIX makes FlyOver fire once per stop point; Jump clears it and moves
            // stopPointZ 200 to 399 further on.
            if (gameObject.transform.position.z > stopPointZ && isChickenFlyOverFIX == false)
            {
                isChickenFlyOverFIX = true;
                isChickenFlyOver = true;
                FlyOver();
            }
        }
        
    }

    public void MoveToLeft()
    {
        if (IsStun())
        {
            return;
        }

        if (CharacterSelect.charNum != 4)
        {
            // Ground-bound characters change lane only on the ground; character 4 can change at
            // any time. Both stop at the outer lanes.
            if (controller.isGrounded && targetLane > MinLane)
            {
                targetLane--;
                EffectCtrlSource.PlayOneShot(ctrlSound, 0.5f);
            }
        }
        else
        {
            if(targetLane > MinLane)
            {
                targetLane--;
                EffectCtrlSource.PlayOneShot(ctrlSound, 0.5f);
            }
        }
        
    }
    public void MoveToRight()
    {
        if (IsStun())
        {
            return;
        }

        if (CharacterSelect.charNum != 4)
        {
            if (controller.isGrounded && targetLane < MaxLane)
            {
                targetLane++;
                EffectCtrlSource.PlayOneShot(ctrlSound, 0.5f);
            }
        }
        else
        {
            if (targetLane < MaxLane)
            {
                targetLane++;
                EffectCtrlSource.PlayOneShot(ctrlSound, 0.5f);
            }
        }
        
    }

    void FlyOver()
    {
        
        if(isChickenFlyOver == true)
        {
            // Zero speedZ lets the clamp in Update halt the run; fever boosts are dropped outright
            // rather than subtracted, and the collider centre is lowered to 0.7.
            speedZ = 0f;
            accelerationZ = 0f;
            feverCnt = 0;
            busterTime = 0f;
            feverText.text = string.Empty;
            feverImg.gameObject.SetActive(false);
            animator.SetTrigger("FlyEnd");
            animator.SetTrigger("Idle");
            controller.center = new Vector3(0, 0.7f, 0);
        }
        

    }

    public void Jump()
    {
        if (IsStun())
        {
            return;
        }

        // Only grounded characters other than 4 jump; y speed is set directly, and gravity in
        // Update brings it back down.
        if (CharacterSelect.charNum != 4 && controller.isGrounded)
        {
            EffectCtrlSource.PlayOneShot(jumpSound, 0.5f);
            moveDirection.y = speedJump;
            animator.SetTrigger("Jump");
        }

        if(CharacterSelect.charNum == 4 && isChickenFlyOver == true)
        {
            animator.SetTrigger("FlyStart");
            // Restarts a halted character 4 with speed 10 and acceleration 15, and raises the
            // collider centre back to 1.8.
            speedZ = 10;
            accelerationZ = 15;
            isChickenFlyOver = false;
            stopPointZ += UnityEngine.Random.Range(200, 400);
            isChickenFlyOverFIX = false;
            controller.center = new Vector3(0, 1.8f, 0);
        }
        
    }
    void busterTimeCheck()
    {
        // Once busterTime is reset to 0, this holds every frame, but with feverCnt 0 nothing is
        // subtracted. With feverCnt 2, speedZ drops by twice ItemTurbo.addSpeedZ, and acceleration
        // drops likewise.
        if(isChickenFlyOver == false && Time.time - busterTime > 5)
        {
            if(feverCnt != 0)
            {
                speedZ -= ItemTurbo.addSpeedZ * feverCnt;
                accelerationZ -= ItemTurbo.addAccelerationZ * feverCnt;
            }
            busterTime = 0;
            feverCnt = 0;
            feverText.text = string.Empty;
            feverImg.gameObject.SetActive(false);
        }
    }
    public void CallItemEffectSound(int value)
    {
        // Codes sent by items: 1 plain item, 2 buster, 3 big, 4 coin; other values play nothing.
        if (value == 1)
        {
            EffectGameSource.PlayOneShot(itemSound, 1.0f);
        }
        else if (value == 2)
        {
            EffectGameSource.PlayOneShot(busterItemSound, 1.0f);
        }
        else if (value == 3)
        {
            EffectGameSource.PlayOneShot(bigItemSound, 1.0f);
        }
        else if (value == 4)
        {
            EffectGameSource.PlayOneShot(coinItemSound, 1.0f);
        }
    }
    void OnControllerColliderHit(ControllerColliderHit hit)
    {

        // The stun check gives 0.5 seconds of immunity after each hit and stops hits from counting
        // once life is 0.
        if (IsStun())
        {
            return;
        }
        if(hit.gameObject.tag == "Robo")
        {
            EffectGameSource.PlayOneShot(damageSound, 0.5f);
            life--;
            recoverTime = StunDuration;
            animator.SetTrigger("Hit");
            Destroy(hit.gameObject);

        }

    }
}
