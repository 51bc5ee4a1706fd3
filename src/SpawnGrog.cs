/*
 * Places new grog copies at random spots inside this panel and keeps them layered by height. Each
 * spawned copy is remembered, so the layering step reorders every grog spawned here so far.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpawnGrog : MonoBehaviour
{
    List<GameObject> grogs = new List<GameObject>();

    RectTransform rt;

    void Awake()
    {
        rt = this.GetComponent<RectTransform>();
    }

    public GameObject SpawnTheGrog(GameObject grog, ButtonGrog buttony)
    {
        GameObject theGrog;
        int x;
        theGrog = Instantiate(grog);
        theGrog.GetComponent<RectTransform>().SetParent(rt);
        theGrog.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        // x stays 40 units inside each side edge; y can use the full height.
        theGrog.GetComponent<RectTransform>().localPosition = new Vector3(Random.Range(-rt.rect.width/2+40, rt.rect.width/2-40), Random.Range(-rt.rect.height/2, rt.rect.height/2), 0);
        
        grogs.Add(theGrog);

        // A copy is upgraded once per level of its button, so it starts at that button's level.
        for(int i = 0; i < buttony.currentLevel; i++)
        {
            theGrog.GetComponent<Grog>().onUpgrade();
        }
        grogs = new List<GameObject>(from i in grogs
                                      orderby i.GetComponent<RectTransform>().localPosition.y
                                      select i);

        x = 1;
        // Sorted by ascending y, the lowest grog gets the highest sibling index and is drawn on
        // top. For example, y = -50, 10, 80 get indices 2, 1, 0.
        foreach (GameObject grog2 in grogs)
        {
            grog2.GetComponent<RectTransform>().SetSiblingIndex(grogs.Count - x);
            x++;
        }

        return theGrog;

    }
}
