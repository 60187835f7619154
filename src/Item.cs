/*
 * A pickup that drifts along its local forward axis at a randomised speed and is removed once its
 * world z drops below -3. On touching the player, it plays sound 1 and records its tag in
 * NejikoController.answerList if spawnItem.preObjsText lists it.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public float speed = 5.0f;
    [HideInInspector] public SpawnerItem spawnItem;

    void Start()
    {
        spawnItem = GameObject.FindWithTag("SPAWNITEM").GetComponent<SpawnerItem>();
        float randValue = Random.Range(0.0f, 3.0f);
        // With the default 5, the final speed lies between 2 and 8.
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
            hit.gameObject.SendMessage("CallItemEffectSound", 1);
            Destroy(gameObject);
            // Destroy takes effect at frame end, so gameObject.tag can still be read here; at most
            // 20 answers are kept.
            for (int i = 0; i < spawnItem.preObjsText.Length; i++)
            {
                if (spawnItem.preObjsText[i] == gameObject.tag)
                {
                    if (NejikoController.answerList.Count < 20)
                    {
                        NejikoController.answerList.Add(gameObject.tag);
                    }
                    break;
                }
            }
        }
    }

}
