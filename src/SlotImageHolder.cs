/*
 * Holds an Image reference alongside a Loot reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotImageHolder : MonoBehaviour
{
    public Image im;
    public Loot loot;
}
