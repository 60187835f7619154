using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one life icon for each life left; GameController calls UpdateLife every frame.
/// </summary>
public class LifePanel : MonoBehaviour
{
    public Image[] icons;

    public void UpdateLife(int life)
    {
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i].gameObject.SetActive(i < life);
        }
    }
}
