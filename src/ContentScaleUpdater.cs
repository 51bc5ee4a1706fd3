/*
 * Sizes the cells of a GridLayoutGroup from the sizeDelta of a reference RectTransform, once at
 * Start and again whenever Reformat is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContentScaleUpdater : MonoBehaviour
{
    public RectTransform canvy;

    public GridLayoutGroup glg;

    public int x, y;

    public bool multX, multY;

    void Start()
    {
       Reformat();
    }

    public void Reformat()
    {
        // With a mult flag the size is divided into that many cells; without it, x or y is a
        // margin that is subtracted. A 1080-wide canvy gives 360 for x=3 with multX, or 1040 for
        // x=40 without it.
        if (multX)
        {
            if (multY)
            {
                glg.cellSize = new Vector2(canvy.sizeDelta.x / x, canvy.sizeDelta.y / y);
            }
            else
            {
                glg.cellSize = new Vector2(canvy.sizeDelta.x / x, canvy.sizeDelta.y - y);
            }

        }
        else
        {
            if (multY)
            {
                glg.cellSize = new Vector2(canvy.sizeDelta.x - x, canvy.sizeDelta.y / y);
            }
            else
            {
                glg.cellSize = new Vector2(canvy.sizeDelta.x - x, canvy.sizeDelta.y - y);
            }

        }
    }
}
