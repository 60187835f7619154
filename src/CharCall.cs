/*
 * Spawns the character picked on the selection screen: CharSelect reads the static
 * CharacterSelect.charNum, clones the matching prefab from players at this object's position and
 * rotation, parents it here and returns it. SimpleFollow calls it in Awake to get its target.
 */
using UnityEngine;

public class CharCall : MonoBehaviour
{
    public GameObject[] players;

    public GameObject selectPlayer;

    public GameObject CharSelect()
    {
        // Values 1 to 4 map to indices 0 to 3; any other value spawns nothing and returns
        // selectPlayer as it already stands.
        if(CharacterSelect.charNum == 1)
        {
            selectPlayer = Instantiate(players[0], transform.position, transform.rotation);
            selectPlayer.transform.SetParent(gameObject.transform);

        }
        else if (CharacterSelect.charNum == 2)
        {
            selectPlayer = Instantiate(players[1], transform.position, transform.rotation);
            selectPlayer.transform.SetParent(gameObject.transform);

        }
        else if (CharacterSelect.charNum == 3)
        {
            selectPlayer = Instantiate(players[2], transform.position, transform.rotation);
            selectPlayer.transform.SetParent(gameObject.transform);
        }
        else if (CharacterSelect.charNum == 4)
        {
            selectPlayer = Instantiate(players[3], transform.position, transform.rotation);
            selectPlayer.transform.SetParent(gameObject.transform);
        }

        return selectPlayer;
    }
}
