/*
 * Runs a one-time, step-by-step tutorial overlay on the main menu's character screens. On Start,
 * the PlayerPrefs key "turMenu" gates it: the first run writes the key and shows step 0, and later
 * runs destroy the overlay. Each Init step sets the hint text, plays an Animator state and moves
 * trs onto the control the hint points at. Steps 1 to 5 also perform the menu action through the
 * MainMenuControl and SelectChar singletons. ButtonClick moves indexTur forward one step until
 * step 5 opens the next screen and destroys the overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurMenuControl : MonoBehaviour
{
    /// <summary>
    /// Awake sets this, so it holds whichever instance woke last.
    /// </summary>
    public static TurMenuControl Instance;
    public Text t;
    public int indexTur;
    public Transform trs;
    public Animator animator;

    public Transform posChar;
    public Transform posSlm;

    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads as 0, so the tutorial shows only until this key has been written
        // once.
        if (PlayerPrefs.GetInt("turMenu") == 0)
        {
            PlayerPrefs.SetInt("turMenu", 1);
            Init(0);
        }
        else
        {
            Destroy(gameObject);
        }
    }


    /// <summary>
    /// Each step from 1 to 4 first does the action the previous hint named, then shows the next
    /// hint, so the steps depend on running in order: step 3 opens listItemInventory[0], which step
    /// 2's ShowInven has put on screen.
    /// </summary>
    public void Init(int index)
    {

        indexTur = index;
        gameObject.SetActive(true);
        switch (index)
        {
            case 0:
                t.text = "Here is the heroes information tab.";
                animator.Play("1", 0, 0);
                trs.position = posChar.position;
                break;
            case 1:
                MainMenuControl.Instance.OpenChar();
                t.text = "This is the skill panel. Next is the inventory.";
                animator.Play("3", 0, 0);
                trs.position = SelectChar.Instance.inventoryBt.transform.position;
                break;
            case 2:
                SelectChar.Instance.ShowInven();
                t.text = "Tap the item to show its info.";
                animator.Play("3", 0, 0);
                trs.position = SelectChar.Instance.inventoryControl.txtSlot.transform.position;
                Debug.Log(SelectChar.Instance.inventoryControl.txtSlot.transform.position);
                break;
            case 3:
                // This needs listItemInventory to hold at least one entry, because indexing [0]
                // throws on an empty list.
                SelectChar.Instance.inventoryControl.listItemInventory[0].ShowInFo();
                t.text = "Click here to equip the item.";
                animator.Play("3", 0, 0);
                trs.position = SelectChar.Instance.inventoryControl.mainInfoInventory.btnEquid.transform.position;
                break;
            case 4:
                SelectChar.Instance.inventoryControl.mainInfoInventory.EQuidInv();
                t.text = "Tap here to go on with the adventure.";
                animator.Play("2", 0, 0);
                trs.position = posSlm.position;
                break;
            case 5:
                MainMenuControl.Instance.OpenSlm();
                // Step 5 ends the tutorial by destroying the overlay, which is why ButtonClick has
                // no case for index 5.
                Destroy(gameObject);
                break;
        }
    }

    /// <summary>
    /// Moves to the step after indexTur; for index 5 or any other value, nothing happens.
    /// </summary>
    public void ButtonClick()
    {
        switch (indexTur)
        {
            case 0:
                Init(1);
                break;
            case 1:
                Init(2);
                break;
            case 2:
                Init(3);
                break;
            case 3:
                Init(4);
                break;
            case 4:
                Init(5);
                break;
        }
    }
}
