/*
 * A pickup that moves and expires like the other items. When the player touches it, it plays sound
 * 3, enlarges the player's scale and collider size by 1.2, and hands the start time to
 * GameController, whose BigTime restores normal size three seconds later.
 */
using UnityEngine;

public class ItemBig : MonoBehaviour
{
    public NejikoController controller;
    public SimpleFollow simpleFollow;
    public GameController gm;
    public float speed = 5.0f;
    void Start()
    {
        simpleFollow = Camera.main.GetComponent<SimpleFollow>();
        controller = simpleFollow.target.GetComponent<NejikoController>();
        gm = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        float randValue = Random.Range(0.0f, 3.0f);
        speed = Random.Range(speed - randValue, speed + randValue);
    }

    void Update()
    {
        this.transform.Translate((Vector3.forward * speed) * Time.deltaTime);

        if (this.transform.position.z < -3.0f)
        {
            Destroy(this.gameObject);
        }
    }
    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            hit.gameObject.SendMessage("CallItemEffectSound", 3);
            Destroy(gameObject);
            // bigTime and isBig must both be set for GameController.BigTime to time the reset.
            gm.bigTime = Time.time;
            gm.isBig = true;
            hit.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            hit.gameObject.GetComponent<CharacterController>().radius = 0.84f;
            hit.gameObject.GetComponent<CharacterController>().height = 0.84f;


        }
    }
}
