/*
 * Camera follow: Awake spawns the player through CharCall when no target is set, wires the
 * on-screen buttons to its NejikoController, and stores the starting offset; LateUpdate eases
 * toward the target minus that offset.
 */
using UnityEngine;
using UnityEngine.UI;
public class SimpleFollow : MonoBehaviour
{
    public CharCall charcall;
    private Vector3 diff;
    public GameObject target;
    public float followSpeed;

    public Button buttonLeft;
    public Button buttonRight;
    public Button buttonJump;
    private void Awake()
    {
        if(target == null)
        {
            target = charcall.CharSelect();


            buttonLeft.onClick.AddListener(
               () => { target.GetComponent<NejikoController>().MoveToLeft(); });
            buttonRight.onClick.AddListener(
               () => { target.GetComponent<NejikoController>().MoveToRight(); });
            buttonJump.onClick.AddListener(
                () => { target.GetComponent<NejikoController>().Jump(); });
        }
        
        diff = target.transform.position - this.transform.position;
    }

    private void LateUpdate()
    {
        // Each frame this closes deltaTime × followSpeed of the gap; for example, followSpeed 5 at
        // 60 fps closes about 8 percent.
        transform.position = Vector3.Lerp(transform.position, target.transform.position - diff, Time.deltaTime * followSpeed);
    }
}
