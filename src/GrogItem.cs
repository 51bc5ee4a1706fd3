using UnityEngine;

public class GrogItem : MonoBehaviour
{
    /// <summary>
    /// Saved per item slot by SaveData, so the slot order in PlayerHandler.ItemSlots fixes which
    /// flag is which.
    /// </summary>
    public bool found;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
