/*
 * Fills the four shop slots for the selected tab: weapons, armor, jewels, gems or gold. Each Open
 * method focuses its own tab button among the five and unfocuses the rest, restarts the "shop"
 * animation, and re-initializes every slot. The three equipment tabs share one slot layout and
 * differ only in the column picked from each sprite and box array. Gem and gold tabs use other
 * Init overloads. Start opens the weapon tab.
 */
using UnityEngine;

public class ShopControl : MonoBehaviour {
	public itemShopControl[] itemShops;
	public buttopShop[] bt;
	public Animator anim;
	public Sprite[] nor1Spr;
	public Sprite[] normal4Spr;
	public Sprite[] gem1Spr;
	public Sprite[] gem2Spr;
	public Sprite[] bgSpr;
	public Sprite[] gemAva;
	public Sprite[] goldAva;
	public RewaredBoxShop rewared;
	public BoxDatabase[] nor1Base;
	public BoxDatabase[] normal4Base;
	public BoxDatabase[] gem1Base;
	public BoxDatabase[] gem2Base;
	public GameObject obj;
	public GameObject rew;
	void Start()
	{
		OpenWeapon ();
	}
	public void OpenWeapon()
	{
		bt [0].Focus ();
		bt [1].OutFocus ();
		bt [2].OutFocus ();
		bt [3].OutFocus ();
		bt [4].OutFocus ();
		// Layer 0 at normalized time 0 restarts the animation even if it is already playing.
		anim.Play ("shop",0,0);

		// Column 0 of each sprite and box array holds the weapon set. Slots 0–1 are the normal
		// offers on bgSpr[0], and slots 2–3 are the epic offers on bgSpr[1].
		itemShops [0].Init ("Weapon Normal",1,4,3000,nor1Spr[0],1,0,nor1Base[0],bgSpr[0]);
		itemShops [1].Init ("4 Weapon Normal",1,4,10000,normal4Spr[0],4,0,normal4Base[0],bgSpr[0]);
		itemShops [2].Init ("Weapon Epic",2,5,300,gem1Spr[0],1,1,gem1Base[0],bgSpr[1]);
		itemShops [3].Init ("4 Weapon Epic",2,5,1200,gem2Spr[0],4,1,gem2Base[0],bgSpr[1]);
	}
	public void OpenArmor()
	{
		bt [0].OutFocus ();
		bt [1].Focus ();
		bt [2].OutFocus ();
		bt [3].OutFocus ();
		bt [4].OutFocus ();
		anim.Play ("shop",0,0);
		// Same layout as the weapon tab, using column 1 of each array.
		itemShops [0].Init ("Armor Normal",1,4,3000,nor1Spr[1],1,0,nor1Base[1],bgSpr[0]);
		itemShops [1].Init ("4 Armor Normal",1,4,10000,normal4Spr[1],4,0,normal4Base[1],bgSpr[0]);
		itemShops [2].Init ("Armor Epic",2,5,300,gem1Spr[1],1,1,gem1Base[1],bgSpr[1]);
		itemShops [3].Init ("4 Armor Epic",2,5,1200,gem2Spr[1],4,1,gem2Base[1],bgSpr[1]);
	}
	public void OpenJewel()
	{		
		bt [0].OutFocus ();
		bt [1].OutFocus ();
		bt [2].Focus ();
		bt [3].OutFocus ();
		bt [4].OutFocus ();
		anim.Play ("shop",0,0);
		// Same layout again, using column 2.
		itemShops [0].Init ("Jewel Normal",1,4,3000,nor1Spr[2],1,0,nor1Base[2],bgSpr[0]);
		itemShops [1].Init ("4 Jewel Normal",1,4,10000,normal4Spr[2],4,0,normal4Base[2],bgSpr[0]);
		itemShops [2].Init ("Jewel Epic",2,5,300,gem1Spr[2],1,1,gem1Base[2],bgSpr[1]);
		itemShops [3].Init ("4 Jewel Epic",2,5,1200,gem2Spr[2],4,1,gem2Base[2],bgSpr[1]);
	}
	public void OpenGem()
	{
		bt [0].OutFocus ();
		bt [1].OutFocus ();
		bt [2].OutFocus ();
		bt [3].Focus ();
		bt [4].OutFocus ();
		anim.Play ("shop",0,0);
		// This overload takes a string key per pack rather than a box database.
		itemShops [0].Init ("Gems Pack #1",500,2.99f,gemAva [0],"gem1",bgSpr[0]);
		itemShops [1].Init ("Gems Pack #2",1200,5.99f,gemAva [1],"gem2",bgSpr[0]);
		itemShops [2].Init ("Gems Pack #3",2500,11.99f,gemAva [2],"gem3",bgSpr[1]);
		itemShops [3].Init ("Gems Pack #4",6500,24.99f,gemAva [3],"gem4",bgSpr[1]);
	}
	public void OpenGold(){
		bt [0].OutFocus ();
		bt [1].OutFocus ();
		bt [2].OutFocus ();
		bt [3].OutFocus ();
		bt [4].Focus ();
		anim.Play ("shop",0,0);
		// Gold packs go through InitGold instead of Init.
		itemShops [0].InitGold ("Gold Pack #1",10000,300,goldAva[0],bgSpr[0]);
		itemShops [1].InitGold ("Gold Pack #2",20000,600,goldAva[1],bgSpr[0]);
		itemShops [2].InitGold ("Gold Pack #3",50000,1400,goldAva[2],bgSpr[1]);
		itemShops [3].InitGold ("Gold Pack #4",100000,2500,goldAva[3],bgSpr[1]);
	}

	public void OpenRw()
	{
		// rew and obj are always toggled opposite to each other; CloseRw restores the shop view.
		rew.SetActive (true);
		obj.SetActive (false);
	}

	public void CloseRw()
	{
		rew.SetActive (false);
		obj.SetActive (true);
	}
}
