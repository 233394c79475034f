/*
 * Renders one shop offer and carries out its purchase. Three setups put the cell in one of three
 * modes: Init with a BoxDatabase sells a chest for gold or gems, the overload taking a string id
 * forwards the purchase to IapControl as a store product, and InitGold trades gems for gold. Buy
 * checks the mode flags, spends the in-game currency held by MainMenuControl when enough is
 * available, and for chests opens the shop's reward panel.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class itemShopControl : MonoBehaviour
{
	public Text name;

	public Text txtstar1;

	public Text txtstar2;

	public TextMeshProUGUI prices;

	public TextMeshProUGUI txtGach;

	public Image imgChest;

	public Image imgBg;

	public int countBox;

	public int idBox;

	public int countItem;

	public int idStringBox;

	private string idGem;

	public int price;

	private int valueG;

	public GameObject[] star;

	private BoxDatabase b;

	private bool isap;

	private bool isGold;

	public void Init(string n, int cStar1, int cStar2, int pri, Sprite spr, int countB, int id, BoxDatabase bs, Sprite sprBg)
	{
		name.text = n;
		imgBg.sprite = sprBg;
		countBox = countB;
		txtstar1.text = cStar1.ToString();
		txtstar2.text = cStar2.ToString();
		imgChest.sprite = spr;
		imgChest.SetNativeSize();
		idStringBox = id;
		for (int i = 0; i < star.Length; i++)
		{
			star[i].SetActive(true);
		}
		txtGach.text = "-";
		// idStringBox 0 prices the chest in gold and shows it with sprite tag 0; any other id uses
		// gems and sprite tag 1, matching what Buy deducts.
		if (id == 0)
		{
			prices.text = pri + "<sprite=0>";
			price = pri;
		}
		else
		{
			prices.text = pri + "<sprite=1>";
			price = pri;
		}
		b = bs;
		// Clears both mode flags so a cell set up for a chest is not treated as an earlier gem or
		// gold offer.
		isap = false;
		isGold = false;
	}

	public void Init(string n, int value, float pri, Sprite spr, string id, Sprite sprBg)
	{
		isGold = false;
		name.text = n;
		imgBg.sprite = sprBg;
		imgChest.sprite = spr;
		imgChest.SetNativeSize();
		idGem = id;
		for (int i = 0; i < star.Length; i++)
		{
			star[i].SetActive(false);
		}
		txtGach.text = value + "<sprite=1>";
		prices.text = pri + "$";
		isap = true;
	}

	/// <summary>
	/// Sets isGold but leaves isap untouched; Buy checks isGold first, so isap has no effect here.
	/// </summary>
	public void InitGold(string n, int value, int pri, Sprite spr, Sprite sprBg)
	{
		isGold = true;
		name.text = n;
		imgBg.sprite = sprBg;
		imgChest.sprite = spr;
		imgChest.SetNativeSize();
		for (int i = 0; i < star.Length; i++)
		{
			star[i].SetActive(false);
		}
		txtGach.text = value + "<sprite=0>";
		valueG = value;
		prices.text = pri + "<sprite=1>";
		price = pri;
	}

	public void Buy()
	{
		if (isGold)
		{
			// Gold offers cost price gems and add valueG gold; with too few gems nothing changes.
			if (MainMenuControl.Instance.Gem >= price)
			{
				MainMenuControl.Instance.Gem -= price;
				MainMenuControl.Instance.Gold += valueG;
			}
			return;
		}
		if (isap)
		{
			IapControl.Instance.BuyProductID(idGem);
			return;
		}
		// Chests are paid in gold when idStringBox is 0 and in gems otherwise; a shortfall returns
		// before any reward is shown.
		if (idStringBox == 0)
		{
			if (MainMenuControl.Instance.Gold >= price)
			{
				MainMenuControl.Instance.Gold -= price;
			}
			else
			{
				return;
			}
		}
		else if (MainMenuControl.Instance.Gem >= price)
		{
			MainMenuControl.Instance.Gem -= price;
		}
		else
		{
			return;
		}
		// The reward panel opens first, then its kind comes from the displayed name: Weapon, Armor
		// or Jewel, each Normal or else epic, so a name with Armor but no Normal gives armor-epic.
		MainMenuControl.Instance.shopControl.OpenRw();
		if (name.text.Contains("Weapon"))
		{
			if (name.text.Contains("Normal"))
			{
				MainMenuControl.Instance.shopControl.rewared.Init("weapon-normal", countBox, b.id, 0);
			}
			else
			{
				MainMenuControl.Instance.shopControl.rewared.Init("weapon-epic", countBox, b.id, 0);
			}
		}
		else if (name.text.Contains("Armor"))
		{
			if (name.text.Contains("Normal"))
			{
				MainMenuControl.Instance.shopControl.rewared.Init("armor-normal", countBox, b.id, 0);
			}
			else
			{
				MainMenuControl.Instance.shopControl.rewared.Init("armor-epic", countBox, b.id, 0);
			}
		}
		else if (name.text.Contains("Jewel"))
		{
			if (name.text.Contains("Normal"))
			{
				MainMenuControl.Instance.shopControl.rewared.Init("jewel-normal", countBox, b.id, 0);
			}
			else
			{
				MainMenuControl.Instance.shopControl.rewared.Init("jewel-epic", countBox, b.id, 0);
			}
		}
	}
}
