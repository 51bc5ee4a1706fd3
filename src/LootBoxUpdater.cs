using UnityEngine;
using UnityEngine.UI;

public class LootBoxUpdater : MonoBehaviour
{
    public RectTransform canvy;
    public GridLayoutGroup glg;
    // Start is called before the first frame update
    void Start()
    {
        Reformat();
    }

    public void Reformat()
    {

        // Square cells at a tenth of the canvas height each; cell width ignores the canvas width.
        glg.cellSize = new Vector2(canvy.sizeDelta.y*0.1f, canvy.sizeDelta.y*0.1f);


    }

}
