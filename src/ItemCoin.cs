/*
 * A coin pickup that moves and expires like the other items; on touching the player, it plays
 * sound 4, adds a random amount to the static GameController.coinScore and refreshes the coin
 * label.
 */
using UnityEngine;

public class ItemCoin : MonoBehaviour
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
        // Random.Range with ints excludes the top, so each coin is worth 1 to 10; the roll happens
        // on every trigger, player or not.
        int randValue = Random.Range(1, 11);
        if (hit.gameObject.tag == "Player")
        {
            hit.gameObject.SendMessage("CallItemEffectSound", 4);
            Destroy(gameObject);
            GameController.coinScore += randValue;
            gm.coinLabel.text = GameController.coinScore.ToString();
        }
    }
}
