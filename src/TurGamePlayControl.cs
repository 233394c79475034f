/*
 * Runs a step-by-step gameplay tutorial as a single overlay reached through a static Instance.
 * Init shows a step's message, plays a pointer animation and moves the pointer over a HUD element.
 * ButtonClick advances from the current step. Steps 0 to 4 chain into step 5, which hides the
 * overlay and starts a 180-second match. Steps 6 and 8 are only entered by calls from outside, 6
 * pausing time until the click that runs step 7.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurGamePlayControl : MonoBehaviour {

    public static TurGamePlayControl Instance;
    public Text t;
    public int indexTur;

    public Transform trs;
    public Animator animator;

    public Transform joys;
    public Transform posHp;
    public Transform posTime;
    public Transform posAttack;

    private bool ShowText5;

    /// <summary>
    /// Hides itself at once so the overlay stays invisible until Init is called.
    /// </summary>
    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public GameObject EndGame;
    public void Init(int index)
    {
        indexTur = index;

        gameObject.SetActive(true);

        switch (index)
        {
            case 0:
                t.text = "Welcome new recruit.";
                animator.Play("1", 0, 0);
                trs.position = joys.position;
                break;
            case 1:
                t.text = "This is Hp bar.";
                animator.Play("2", 0, 0);
                trs.position = posHp.position;
                break;
            case 2:
                t.text = "This shows the time and score of the mission.";
                animator.Play("2", 0, 0);
                trs.position = posTime.position;
                break;
            case 3:
                t.text = "These are attack and skills button.";
                animator.Play("3", 0, 0);
                trs.position = posAttack.position;
                break;
            case 4:
                t.text = "Now! Let's fight.";
                animator.Play("2", 0, 0);
                // Moves nothing, so the pointer stays over the attack buttons from step 3.
                break;
            case 5:
                gameObject.SetActive(false);
                // Sets the mission timer before starting the cooldown.
                GameManager.Instance.timeCount = 180;
                GameManager.Instance.StartCoolDown();
                break;
            case 6:
                ShowText5 = true;
                // A time scale of 0 freezes gameplay; only step 7 sets it back to 1.
                Time.timeScale = 0;
                t.text = "Pay attention to the enemies' element.";
                animator.Play("1", 0, 0);
                trs.position = GameObject.Find("TextFX").transform.position;
                break;
            case 7:
                gameObject.SetActive(false);
                Time.timeScale = 1f;
                break;
            case 8:
                GameManager.Instance.endGame = true;
                t.text = "This is a starting gift for you.";
                EndGame.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Has no case for steps 5 and 7, which hide the overlay, so clicks at those steps do nothing.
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
            case 6:
                Init(7);
                break;
            case 8:
                BaseInventory gift = InventoryDatabase.Instance.CreateInventoryTur();
                // Records that the tutorial was finished, before the overlay is destroyed and the
                // main menu scene is loaded.
                PlayerPrefs.SetInt("turgameplay", 1);
                Destroy(gameObject);
                LoadingControl.Instance.Init("MainMenu");
                break;
        }
    }
}
