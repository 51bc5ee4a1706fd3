using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds functions meant to be called from the transition animation, one at its midpoint and one at
/// its end.
/// </summary>
public class Transition : MonoBehaviour
{



    public void HalfWay()
    {
        // Lets EncounterHandler do its swap while the transition hides the screen.
        GameObject.Find("EncounterHandler").GetComponent<EncounterHandler>().HalfWayHandler();
    }

    public void OnDelete()
    {
        Destroy(this.gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
