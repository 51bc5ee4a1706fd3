/*
 * Switches the main menu between four panels. Each button handler stores a 1-based index and calls
 * MenuUpdate, which first whites out every button and hides every panel, then greys the chosen
 * button and shows its panel. As a result, exactly one panel is visible after any handler runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonManager : MonoBehaviour
{
    /// <summary>
    /// Ranges from 1 to 4 and picks buttons[buttonIndex - 1], so buttons must list Shop, World,
    /// Item and Settings in that order. Any other value leaves everything hidden.
    /// </summary>
    public int buttonIndex;
    public GameObject[] buttons;
    public GameObject ShopObjects;
    public GameObject WorldObjects;
    public GameObject ItemObjects;
    public GameObject SettingsObjects;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShopButtonHit()
    {
        buttonIndex = 1;
        MenuUpdate();
    }

    public void WorldButtonHit()
    {
        buttonIndex = 2;
        MenuUpdate();
    }

    public void ItemButtonHit()
    {
        buttonIndex = 3;
        MenuUpdate();
    }

    public void SettingsButtonHit()
    {
        buttonIndex = 4;
        MenuUpdate();
    }



    public void MenuUpdate()
    {
        // The reset runs first, so the previously chosen panel is hidden before the new one is
        // shown.
        buttonReset();
        buttonActions();
    }

    public void buttonReset()
    {
        foreach(GameObject button in buttons)
        {
            button.GetComponent<Image>().color = Color.white;
        }
        ShopObjects.SetActive(false);
        WorldObjects.SetActive(false);
        ItemObjects.SetActive(false);
        SettingsObjects.SetActive(false);
    }

    public void buttonActions()
    {

        if(buttonIndex == 1)
        {
            buttons[buttonIndex - 1].GetComponent<Image>().color = Color.gray;
            ShopObjects.SetActive(true);
        }
        if(buttonIndex == 2)
        {
            buttons[buttonIndex - 1].GetComponent<Image>().color = Color.gray;
            WorldObjects.SetActive(true);
        }
        if (buttonIndex == 3)
        {
            buttons[buttonIndex - 1].GetComponent<Image>().color = Color.gray;
            ItemObjects.SetActive(true);
        }
        if (buttonIndex == 4)
        {
            buttons[buttonIndex - 1].GetComponent<Image>().color = Color.gray;
            SettingsObjects.SetActive(true);
        }
    }
}
