/*
 * Drives the main menu. It shows one of the panels slmap, slnv, archiement, chest and setting at a
 * time, and tells the toolbar which button is active. It also keeps gold, gem and stamina saved in
 * PlayerPrefs and animated on screen. The property setters store and persist each new total at
 * once, while Update eases the displayed curGold, curGem and curStamina toward it every frame.
 * Start loads the saved values, opens slmap when the static indexShow is 0, starts background
 * audio, and shrinks the panels on screens narrower than 16:9.
 */
#pragma warning disable CS0618 // Type or member is obsolete
using UnityEngine.Purchasing.MiniJSON;
#pragma warning restore CS0618 // Type or member is obsolete
using UnityEngine;
using UnityEngine.UI;

public class MainMenuControl : MonoBehaviour
{
    public static MainMenuControl Instance = null;
    public GameObject slnv;
    public GameObject slmap;
    public GameObject popupSlm;
    public GameObject archiement;
    public GameObject chest;
    public GameObject setting;
    public ToolbarMenu toolBar;
	/// <summary>
	/// gold, gem and stamina are the real totals, and the cur values are what the texts show while
	/// they ease toward those totals.
	/// </summary>
	float gold, gem,stamina,
	curGold, curGem,curStamina;
	public Text txtGold;
	public Text txtGem;
	public Text txtStamina;
    public static int indexShow = 0;
    public SelectLevel selectLevel;
    public PopUpSelectMap popSlm;
    public ShopControl shopControl;
    public float Gold
    {
        get
        {
            return gold;
        }
        set
        {
            gold = value;
            PlayerPrefs.SetFloat("gold", gold);
            // This shows the eased curGold, not the new total, and Update moves the text the rest
            // of the way.
            txtGold.text = ((int)curGold).ToString();

            if (SelectChar.Instance != null)
            {
                SelectChar.Instance.statsChar.CheckColorTextPrice();
            }   
        }
    }

    public float Gem
    {
        get
        {
            return gem;
        }
        set
        {
            gem = value;
            PlayerPrefs.SetFloat("gem", gem);
            txtGem.text = ((int)curGem).ToString();
        }
    }

    public float Stamina
    {
        get
        {
            return stamina;
        }
        set
        {
            stamina = value;
            PlayerPrefs.SetFloat("stamina", stamina);
            txtStamina.text = ((int)curStamina).ToString();
        }
    }

    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // Seeding the cur values with the saved totals before the setters run means the first
        // frame shows them without a count-up.
        curGold = PlayerPrefs.GetFloat("gold");
        curGem = PlayerPrefs.GetFloat("gem");
        curStamina = PlayerPrefs.GetFloat("stamina");
        Gold = PlayerPrefs.GetFloat("gold");
        Gem = PlayerPrefs.GetFloat("gem");
        Stamina = PlayerPrefs.GetFloat("stamina");
        if(indexShow == 0)
        {
            OpenSlm();
        }
        PoolAudio.Instance.OpenBg(0);

        // This applies only to aspect ratios narrower than 16:9. The scale is the screen aspect
        // divided by 1280/720, so 1024x768 gives (1024*720)/(768*1280) = 0.75.
        if ((float)Screen.width / Screen.height < 16f / 9f)
        {
            float scale = (Screen.width * 720f) / (Screen.height * 1280);
            slmap.transform.localScale = new Vector3(scale, scale, 0);
            slnv.transform.localScale = new Vector3(scale, scale, 0);
            popupSlm.transform.localScale = new Vector3(scale, scale, 0);
            setting.transform.localScale = new Vector3(scale, scale, 0);
            chest.transform.localScale = new Vector3(scale, scale, 0);
        }
    }

    /// <summary>
    /// Despite the name, this shows archiement. Each Open method activates one panel, hides the
    /// other four and sets the toolbar index: 0 here, 1 for chest, 2 for slmap, 3 for slnv and 4
    /// for setting.
    /// </summary>
    public void OpenChest1()
    {
        toolBar.changeCallBt(0);
        archiement.SetActive(true);
        chest.SetActive(false);
        slmap.SetActive(false);
        slnv.SetActive(false);
        setting.SetActive(false);
        popSlm.Close();
    }
    public void OpenChest2()
    {
        archiement.SetActive(false);
        chest.SetActive(true);
        slmap.SetActive(false);
        slnv.SetActive(false);
        setting.SetActive(false);
        popSlm.Close();
        GaFbChecking.Instance.LogEventFBase("OpenShop");
        toolBar.changeCallBt(1);
    }

    /// <summary>
    /// Unlike the other panel switches, this one does not close popSlm.
    /// </summary>
    public void OpenSlm()
    {
        toolBar.changeCallBt(2);
        slmap.SetActive(true);
        slnv.SetActive(false);
        archiement.SetActive(false);
        chest.SetActive(false);
        setting.SetActive(false);
    }

    public void OpenChar()
    {
        toolBar.changeCallBt(3);
        slmap.SetActive(false);
        slnv.SetActive(true);
        archiement.SetActive(false);
        chest.SetActive(false);
        setting.SetActive(false);
        popSlm.Close();
    }

    public void OpenSoundBt(int index)
    {
        
        PoolAudio.Instance.CreateFx("button", index);
    }
	public void OpenSetting()
	{
        archiement.SetActive(false);
        chest.SetActive(false);
        slmap.SetActive(false);
        slnv.SetActive(false);
        setting.SetActive(true); 
        popSlm.Close();
        toolBar.changeCallBt(4);
    }

    // Update is called once per frame
    void Update()
    {
        if (curStamina != stamina)
        {
            // Lerp by 0.2 closes a fifth of the gap each frame and never lands exactly, so a
            // threshold snap ends the animation. From 0 to 100 the gap runs 80, 64, 51.2 and so on
            // until it drops below 1.
            curStamina = Mathf.Lerp(curStamina, stamina, 0.2f);
            if (Mathf.Abs(curStamina - stamina) < 1)
            {
                curStamina = stamina;
            }
            txtStamina.text = ((int)curStamina).ToString();
        }

        if (curGold != gold)
        {
            curGold = Mathf.Lerp(curGold, gold, 0.2f);
            // Gold snaps once within 5 rather than 1, so its animation stops a few frames sooner.
            if (Mathf.Abs(curGold - gold) < 5)
            {
                curGold = gold;
            }
            txtGold.text = ((int)curGold).ToString();

        }

        if (curGem != gem)
        {
            curGem = Mathf.Lerp(curGem, gem, 0.2f);
            if (Mathf.Abs(curGem - gem) < 1)
            {
                curGem = gem;
            }
            txtGem.text = ((int)curGem).ToString();

        }
    }
}
