/*
 * Runs a character screen. Start loads the player's saved data from PlayerPrefs as JSON under the
 * player object's name, or creates fresh data if none exists. It then initializes the stats,
 * inventory and skill panels and opens the skill tab. The tab methods swap which panel is active
 * and which state each tab button shows. UpgradeBt switches the screen into an upgrade layout for
 * one item. CheckValueInventory reports how an item's stat compares with whatever is equipped in
 * the same slot. Changes to basePlayer persist only when SetPlayerData is called.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class SelectChar : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so other scripts can reach it from their own Start onward.
	/// </summary>
	public static SelectChar Instance;
	public PlayerBase player;
	public BasePlayer basePlayer;
	public SkeletonAnimator skeAnim;
	public InventoryControl inventoryControl;
	public SkillCharControl skillCharControl;
	public StatsChar statsChar;
	public UpgadeInv upgadeInv;

	public BTOnTopSkill skillBt;
	public BTOnTopSkill inventoryBt;

	public GameObject CloseUpgradeBt;
	public Image bgMain;
	public Image bgUpgrade;
	// Use this for initialization
	void Awake () {
		Instance = this;
	}
	void Start () {
		// The save key is the player GameObject's name, so renaming that object in the scene
		// leaves the stored data unreachable.
		if (PlayerPrefs.HasKey (player.name)) {
			basePlayer = JsonUtility.FromJson<BasePlayer> (PlayerPrefs.GetString (player.name));
		} else {
			basePlayer = new BasePlayer ();
		}
		// These run after basePlayer is assigned above, so the loaded or fresh data is already in
		// place.
		statsChar.Init ();
		inventoryControl.Init ();
		skillCharControl.Init ();

		skillCharControl.gameObject.SetActive (true);
		inventoryControl.gameObject.SetActive (false);
		// The active tab's button gets 0 and the other gets 1; ShowInven and ShowSkill repeat this
		// pattern.
		skillBt.Show (0);
		inventoryBt.Show (1);
	}

	public void SetPlayerData()
	{
		// Writes the whole basePlayer as JSON under the same key that Start reads.
		PlayerPrefs.SetString (player.name, JsonUtility.ToJson (basePlayer));
	}

	public void CreateGear()
	{
		// Integer Random.Range excludes its upper bound, so the first two arguments fall in 0–4
		// and 0–3. The inventory panel is then refreshed.
		InventoryDatabase.Instance.CreateInventory (Random.Range (0, 5), Random.Range (0, 4), 1);
		inventoryControl.ShowOld ();
	}
	public void ShowInven(){
		skillBt.Show (1);
		inventoryBt.Show (0);
		skillCharControl.gameObject.SetActive (false);
		inventoryControl.gameObject.SetActive (true);
	}
	public void ShowSkill()
	{
		skillBt.Show (0);
		inventoryBt.Show (1);
		// Unlike ShowInven, switching to skills re-runs Init each time.
		skillCharControl.Init ();
		skillCharControl.gameObject.SetActive (true);
		inventoryControl.gameObject.SetActive (false);
	}
	public void UpgradeBt(BaseInventory b)
	{
		statsChar.gameObject.SetActive (false);
		// Initialized before the inventory is shown, so its list is ready to pass to
		// inventoryControl.Show on the next line.
		upgadeInv.Init (b);
		inventoryControl.Show (b,upgadeInv.listInveninUpgrade);
		bgMain.enabled = false;
		bgUpgrade.enabled = true;
		skillBt.gameObject.SetActive (false);
		inventoryBt.gameObject.SetActive (false);
		CloseUpgradeBt.SetActive (true);
	}

	/// <summary>
	/// An item's stat is Value[0] + baseValue * (Value[1] - Value[0]), read from the database row
	/// at its index and star level. For an empty slot (null or empty id), the method returns the
	/// item's own stat. Otherwise it returns the item's stat minus the stat of the equipped item of
	/// the same type. The int cast truncates toward zero, and types outside 0–3 return 0.
	/// </summary>
	public int CheckValueInventory(BaseInventory b)
	{
		switch (b.typeInventory) {
		case 0:
			// Only weapons are checked against the character; a weapon made for another character
			// yields 0.
			if (InventoryDatabase.Instance.Weapon [b.indexInventory].CharacterItem != player.ElementCharacter) {
				return 0;
			}
			if (basePlayer.idWeapon == null || basePlayer.idWeapon == string.Empty) {

				// Example: Value[0]=10, Value[1]=20 and baseValue 0.5 give 10 + 0.5*10 = 15.
				return (int)(InventoryDatabase.Instance.Weapon [b.indexInventory].baseValue [b.curStar].Value [0] + b.baseValue * (InventoryDatabase.Instance.Weapon [b.indexInventory].baseValue [b.curStar].Value [1] - InventoryDatabase.Instance.Weapon [b.indexInventory].baseValue [b.curStar].Value [0]));
			} else {
				// Looks up the currently equipped weapon by its id and type 0.
				BaseInventory bi = InventoryDatabase.Instance.GetBaseInven (basePlayer.idWeapon, 0);
				// The subtraction happens before the cast, so 15.0 - 12.6 gives 2.4 and returns 2.
				return (int)((InventoryDatabase.Instance.Weapon [b.indexInventory].baseValue [b.curStar].Value [0] + b.baseValue * (InventoryDatabase.Instance.Weapon [b.indexInventory].baseValue [b.curStar].Value [1] - InventoryDatabase.Instance.Weapon [b.indexInventory].baseValue [b.curStar].Value [0])) -
					(InventoryDatabase.Instance.Weapon [bi.indexInventory].baseValue [bi.curStar].Value [0] + bi.baseValue * (InventoryDatabase.Instance.Weapon [bi.indexInventory].baseValue [bi.curStar].Value [1] - InventoryDatabase.Instance.Weapon [bi.indexInventory].baseValue [bi.curStar].Value [0])));
			}

		case 1:
			if (basePlayer.idArmor == null || basePlayer.idArmor == string.Empty) {
				return (int)(InventoryDatabase.Instance.Armor [b.indexInventory].baseValue [b.curStar].Value [0] + b.baseValue * (InventoryDatabase.Instance.Armor [b.indexInventory].baseValue [b.curStar].Value [1] - InventoryDatabase.Instance.Armor [b.indexInventory].baseValue [b.curStar].Value [0]));
			} else {
				BaseInventory bi = InventoryDatabase.Instance.GetBaseInven (basePlayer.idArmor, 1);
				// Same difference as the weapon case, written as minus the equipped item's stat
				// plus the new one; there is no character check for armor.
				return (int)(-(InventoryDatabase.Instance.Armor [bi.indexInventory].baseValue [bi.curStar].Value [0] + bi.baseValue * (InventoryDatabase.Instance.Armor [bi.indexInventory].baseValue [bi.curStar].Value [1] - InventoryDatabase.Instance.Armor [bi.indexInventory].baseValue [bi.curStar].Value [0]))
					+ InventoryDatabase.Instance.Armor [b.indexInventory].baseValue [b.curStar].Value [0] + b.baseValue * (InventoryDatabase.Instance.Armor [b.indexInventory].baseValue [b.curStar].Value [1] - InventoryDatabase.Instance.Armor [b.indexInventory].baseValue [b.curStar].Value [0]));
			}
		case 2://ring
			if (basePlayer.idRing == null || basePlayer.idRing == string.Empty) {
				return (int)(InventoryDatabase.Instance.Ring [b.indexInventory].baseValue [b.curStar].Value [0] + b.baseValue * (InventoryDatabase.Instance.Ring [b.indexInventory].baseValue [b.curStar].Value [1] - InventoryDatabase.Instance.Ring [b.indexInventory].baseValue [b.curStar].Value [0]));
			} else {
				BaseInventory bi = InventoryDatabase.Instance.GetBaseInven (basePlayer.idRing, 2);
				return (int)(-(InventoryDatabase.Instance.Ring [bi.indexInventory].baseValue [bi.curStar].Value [0] + bi.baseValue * (InventoryDatabase.Instance.Ring [bi.indexInventory].baseValue [bi.curStar].Value [1] - InventoryDatabase.Instance.Ring [bi.indexInventory].baseValue [bi.curStar].Value [0]))
					+ InventoryDatabase.Instance.Ring [b.indexInventory].baseValue [b.curStar].Value [0] + b.baseValue * (InventoryDatabase.Instance.Ring [b.indexInventory].baseValue [b.curStar].Value [1] - InventoryDatabase.Instance.Ring [b.indexInventory].baseValue [b.curStar].Value [0]));
			}
		case 3:
			if (basePlayer.idAccessory == null || basePlayer.idAccessory == string.Empty) {
				return (int)(InventoryDatabase.Instance.Accessory [b.indexInventory].baseValue [b.curStar].Value [0] + b.baseValue * (InventoryDatabase.Instance.Accessory [b.indexInventory].baseValue [b.curStar].Value [1] - InventoryDatabase.Instance.Accessory [b.indexInventory].baseValue [b.curStar].Value [0]));
			} else {
				BaseInventory bi = InventoryDatabase.Instance.GetBaseInven (basePlayer.idAccessory, 3);
				return (int)(-(InventoryDatabase.Instance.Accessory [bi.indexInventory].baseValue [bi.curStar].Value [0] + bi.baseValue * (InventoryDatabase.Instance.Accessory [bi.indexInventory].baseValue [bi.curStar].Value [1] - InventoryDatabase.Instance.Accessory [bi.indexInventory].baseValue [bi.curStar].Value [0]))
					+ InventoryDatabase.Instance.Accessory [b.indexInventory].baseValue [b.curStar].Value [0] + b.baseValue * (InventoryDatabase.Instance.Accessory [b.indexInventory].baseValue [b.curStar].Value [1] - InventoryDatabase.Instance.Accessory [b.indexInventory].baseValue [b.curStar].Value [0]));
			}
		}
		// Reached only for types other than 0–3.
		return 0;

	}
}
