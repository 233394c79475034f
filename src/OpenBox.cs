/*
 * Draws a weighted random reward from a configured box, then applies that reward to the player's
 * saved data. A counter saved in PlayerPrefs shifts the odds from one draw to the next.
 * OpenBoxFunc finds the BoxDatabase entry whose id matches and returns a ValueBox with the drawn
 * item id and a rolled count. CreateRewardedBox takes that ValueBox and turns ids 1–100 into
 * repeated InventoryDatabase.Instance.CreateInventory calls, 101 into a "gold" float increment and
 * 106 into a "jigplayer1" int increment. GetInfoItem maps the same id numbering to a display name
 * and two sprites. Within this class, only OpenBoxFunc reads or writes the "openbox" key.
 */
using UnityEngine;



public class OpenBox : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so other scripts can call OpenBox.Instance.OpenBoxFunc, CreateRewardedBox
	/// or GetInfoItem without holding a reference. If several OpenBox components wake in a scene,
	/// the last one to run Awake is the one stored here.
	/// </summary>
	public static OpenBox Instance;
	/// <summary>
	/// GetInfoItem returns this sprite as the icon for id 101. CreateRewardedBox handles the same
	/// id by adding the count to the "gold" pref.
	/// </summary>
	public Sprite gold;
	/// <summary>
	/// GetInfoItem returns this sprite as the icon for id 106. CreateRewardedBox handles the same
	/// id by adding the count to the "jigplayer1" pref.
	/// </summary>
	public Sprite jigPlayer1;
	/// <summary>
	/// OpenBoxFunc searches these boxes by id. Each box's Item array supplies, per entry, a reward
	/// id, a base rate, a scale, a two-element count range and an isRes flag. Order inside Item
	/// matters: the cumulative walk in OpenBoxFunc gives boundary values to the earlier entry.
	/// </summary>
	public BoxDatabase[] boxDatabase;
	
	/// <summary>
	/// Awake runs before any Start on objects present at scene load, so scripts that read Instance
	/// from Start find it set.
	/// </summary>
	void Awake()
    {
		Instance=this;
	}

	/// <summary>
	/// Returns the drawn reward for box id. The returned ValueBox is left as newly constructed if
	/// no box has that id or the box's Item array is empty. When isres is true, a non-res pick
	/// leaves the saved counter unchanged; a res pick still resets it to 0 either way.
	/// </summary>
	public ValueBox OpenBoxFunc(int id,bool isres=false)
	{
		ValueBox value=new ValueBox();
		// Number of draws since the last res pick, as saved by this method, so it stays in 0..10.
		// PlayerPrefs.GetInt returns 0 when the key has never been saved, so a first draw uses
		// unscaled rates.
		int openbox=PlayerPrefs.GetInt("openbox");
		for(int i=0;i<boxDatabase.Length;i++){
			// Only the first box with a matching id is used, because the outer loop breaks after
			// handling it. A later duplicate id is never reached.
			if(boxDatabase[i].id==id){
				// First pass sums each item's effective weight, rate × scale^openbox. Example: two
				// items with rate 1/scale 1 and rate 1/scale 2 at openbox 2 give weights 1 and 4,
				// so sum is 5.
				float sum=0;
				for(int j=0;j<boxDatabase[i].Item.Length;j++){
					sum+=boxDatabase[i].Item[j].rate*Mathf.Pow(boxDatabase[i].Item[j].scale,openbox);
				}
				// The float overload of Random.Range includes both ends, so number can equal sum
				// exactly. If every weight is 0, sum and number are both 0.
				float number=Random.Range(0f,(float)sum);
				// The second pass repeats the same products and additions in the same order. The
				// last cumulative value therefore equals the first total exactly, and any number
				// up to sum is guaranteed to land on some item.
				sum=0;
				for(int j=0;j<boxDatabase[i].Item.Length;j++){
					sum+=boxDatabase[i].Item[j].rate*Mathf.Pow(boxDatabase[i].Item[j].scale,openbox);
					// Picks the first item whose running total reaches number. With the example
					// weights 1 and 4, number 3 passes item 0 (total 1) and stops at item 1 (total
					// 5), so item 1 wins about 4 times in 5. When all weights are 0, number is 0
					// and item 0 is picked.
					if(number<=sum){
						value.id=boxDatabase[i].Item[j].id;
						// The count is rolled between the entry's count[0] and count[1], then
						// converted to int, which truncates any fraction. The count array must
						// hold at least two elements.
						value.count=(int)Random.Range(boxDatabase[i].Item[j].count[0],boxDatabase[i].Item[j].count[1]);
						// A res pick resets the counter to 0 whatever isres says, so scaled
						// weights fall back to plain rates on the next draw.
						if(boxDatabase[i].Item[j].isRes){
							openbox=0;
							PlayerPrefs.SetInt("openbox",0);
						}
						else if(!isres){
							openbox++;
							if(openbox>10)openbox=10;
							PlayerPrefs.SetInt("openbox",openbox);
						}
						
						// Stops at the first hit, so later items cannot overwrite value in the
						// same draw.
						break;
					}
				}
				break;
			}
		}
		// The PlayerPrefs writes above happen before this return, and CreateRewardedBox is not
		// called here. Granting the reward is the caller's next step.
		return value;
	}
	/// <summary>
	/// Grants the ValueBox from OpenBoxFunc. For ids 1–100, CreateInventory is called count times,
	/// one unit per call, with arguments ((id-1)%5, (id-1)/25, ((id-1)/5)%5+1). Example: id 38
	/// gives 37%5=2, 37/25=1, 7%5+1=3, so (2,1,3). A count of 0 or below grants nothing, and ids
	/// not listed, including 0 from an empty draw, fall through with no effect.
	/// </summary>
	public void CreateRewardedBox(ValueBox valueBox)
	{
		switch(valueBox.id)
		{
				// Ids 1–5 use second argument 0 and third argument 1, with the first argument
				// running from 0 to 4.
				case 1:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,0,1);
					}
					break;	
				case 2:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,0,1);
					}
					break;		
				case 3:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,0,1);
					}
					break;		
				case 4:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,0,1);
					}
					break;		
				case 5:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,0,1);
					}
					break;		
					
				// Ids 6–10 repeat first arguments 0–4 with the third argument raised to 2.
				case 6:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,0,2);
				
					}
					break;			
				case 7:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,0,2);
				
					}
					break;		
				case 8:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,0,2);
				
					}
					break;		
				case 9:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,0,2);
				
					}
					break;		
				case 10:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,0,2);
				
					}
					break;		
				// Ids 11–15 use the third argument 3, still with the second argument 0.
				case 11:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,0,3);
						
					}
					break;		
				case 12:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,0,3);
						
					}
					break;		
				case 13:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,0,3);
						
					}
					break;		
				case 14:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,0,3);
						
					}
					break;		
				case 15:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,0,3);
						
					}
					break;		
				// Ids 16–20 use the third argument 4.
				case 16:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,0,4);
						
					}
					break;		
				case 17:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,0,4);
						
					}
					break;		
				case 18:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,0,4);
						
					}
					break;		
				case 19:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,0,4);
						
					}
					break;		
				case 20:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,0,4);
						
					}
					break;		
				// Ids 21–25 use the third argument 5 and close the block with second argument 0.
				case 21:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,0,5);
						
					}
					break;		
				case 22:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,0,5);
						
					}
					break;		
				case 23:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,0,5);
						
					}
					break;		
				case 24:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,0,5);
						
					}
					break;		
				case 25:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,0,5);
						
					}
					break;		
				// Ids 26–30 start the block with second argument 1. The third argument restarts at
				// 1.
				case 26:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,1,1);
					}
					break;		
				case 27:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,1,1);
					}
					break;		
				case 28:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,1,1);
					}
					break;		
				case 29:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,1,1);
					}
					break;		
				case 30:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,1,1);
					}
					break;		
					
				// Ids 31–35 use second argument 1 and third argument 2.
				case 31:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,1,2);
				
					}
					break;		
				case 32:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,1,2);
				
					}
					break;		
				case 33:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,1,2);
				
					}
					break;		
				case 34:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,1,2);
				
					}
					break;		
				case 35:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,1,2);
				
					}
					break;		
				// Ids 36–40 use third argument 3. Id 38 here matches the worked example (2,1,3).
				case 36:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,1,3);
						
					}
					break;		
				case 37:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,1,3);
						
					}
					break;		
				case 38:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,1,3);
						
					}
					break;		
				case 39:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,1,3);
						
					}
					break;		
				case 40:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,1,3);
						
					}
					break;		
				// Ids 41–45 use third argument 4.
				case 41:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,1,4);
						
					}
					break;		
				case 42:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,1,4);
						
					}
					break;		
				case 43:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,1,4);
						
					}
					break;		
				case 44:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,1,4);
						
					}
					break;		
				case 45:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,1,4);
						
					}
					break;		
				// Ids 46–50 use third argument 5, ending the block with second argument 1.
				case 46:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,1,5);
						
					}
					break;		
				case 47:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,1,5);
						
					}
					break;		
				case 48:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,1,5);
						
					}
					break;		
				case 49:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,1,5);
						
					}
					break;		
				case 50:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,1,5);
						
					}
					break;		
				// Ids 51–55 start the block with second argument 2 and third argument 1.
				case 51:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,2,1);
					}
					break;		
				case 52:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,2,1);
					}
					break;		
				case 53:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,2,1);
					}
					break;		
				case 54:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,2,1);
					}
					break;		
				case 55:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,2,1);
					}
					break;		
					
				// Ids 56–60 use second argument 2 and third argument 2.
				case 56:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,2,2);
				
					}
					break;		
				case 57:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,2,2);
				
					}
					break;		
				case 58:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,2,2);
				
					}
					break;		
				case 59:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,2,2);
				
					}
					break;		
				case 60:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,2,2);
				
					}
					break;		
				// Ids 61–65 use third argument 3.
				case 61:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,2,3);
						
					}
					break;		
				case 62:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,2,3);
						
					}
					break;		
				case 63:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,2,3);
						
					}
					break;		
				case 64:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,2,3);
						
					}
					break;		
				case 65:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,2,3);
						
					}
					break;		
				// Ids 66–70 use third argument 4.
				case 66:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,2,4);
						
					}
					break;		
				case 67:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,2,4);
						
					}
					break;		
				case 68:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,2,4);
						
					}
					break;		
				case 69:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,2,4);
						
					}
					break;		
				case 70:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,2,4);
						
					}
					break;		
				// Ids 71–75 use third argument 5, ending the block with second argument 2.
				case 71:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,2,5);
						
					}
					break;		
				case 72:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,2,5);
						
					}
					break;		
				case 73:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,2,5);
						
					}
					break;		
				case 74:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,2,5);
						
					}
					break;		
				case 75:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,2,5);
						
					}
					break;		
				// Ids 76–80 start the last block, second argument 3, with the third argument back
				// to 1.
				case 76:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,3,1);
					}
					break;		
				case 77:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,3,1);
					}
					break;		
				case 78:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,3,1);
					}
					break;		
				case 79:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,3,1);
					}
					break;		
				case 80:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,3,1);
					}
					break;		
					
				// Ids 81–85 use second argument 3 and third argument 2.
				case 81:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,3,2);
				
					}
					break;		
				case 82:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,3,2);
				
					}
					break;		
				case 83:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,3,2);
				
					}
					break;		
				case 84:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,3,2);
				
					}
					break;		
				case 85:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,3,2);
				
					}
					break;		
				// Ids 86–90 use third argument 3.
				case 86:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,3,3);
						
					}
					break;		
				case 87:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,3,3);
						
					}
					break;		
				case 88:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,3,3);
						
					}
					break;		
				case 89:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,3,3);
						
					}
					break;		
				case 90:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,3,3);
						
					}
					break;		
				// Ids 91–95 use third argument 4.
				case 91:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,3,4);
						
					}
					break;		
				case 92:	
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,3,4);
						
					}
					break;		
				case 93:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,3,4);
						
					}
					break;		
				case 94:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,3,4);
						
					}
					break;		
				case 95:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,3,4);
						
					}
					break;	
				// Ids 96–100 use third argument 5. Id 100 maps to (4,3,5), the highest value of
				// every argument.
				case 96:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(0,3,5);
						
					}
					break;		
				case 97:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(1,3,5);
						
					}
					break;		
				case 98:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(2,3,5);
						
					}
					break;		
				case 99:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(3,3,5);
						
					}
					break;		
				case 100:
					for(int j=0;j<valueBox.count;j++)
					{
						InventoryDatabase.Instance.CreateInventory(4,3,5);
						
					}
					break;		
					
			// Adds count to the "gold" float pref. GetFloat yields 0 when the key is unset, so the
			// first grant simply stores count.
			case 101:
				PlayerPrefs.SetFloat("gold",PlayerPrefs.GetFloat("gold")+valueBox.count);
				break;
			// Adds count to the "jigplayer1" int pref, starting from 0 if unset. Ids 102–105 have
			// no case and grant nothing.
			case 106:
				PlayerPrefs.SetInt("jigplayer1",PlayerPrefs.GetInt("jigplayer1")+valueBox.count);
				break;
		}
	}
	
	/// <summary>
	/// Gives display data for the ids used by CreateRewardedBox. Ids 1–25 read Weapon, 26–50 Armor,
	/// 51–75 Ring and 76–100 Accessory. The element index is (id-1)%5 and the star sprite index is
	/// ((id-1)/5)%5. Example: id 38 gives Armor[2] with sprStar[2], matching the (2,1,3) call in
	/// CreateRewardedBox. Unlisted ids return the ValueItemBox unchanged from construction.
	/// </summary>
	public ValueItemBox GetInfoItem(int index)
	{
			ValueItemBox value=new ValueItemBox();
			switch(index)
			{
				// Ids 1–5 take Weapon[id-1] with star sprite 0. The Weapon and sprStar arrays each
				// need at least five entries for this method.
				case 1:
					value.name=InventoryDatabase.Instance.Weapon[0].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;
				case 2:
					value.name=InventoryDatabase.Instance.Weapon[1].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;
				case 3:
					value.name=InventoryDatabase.Instance.Weapon[2].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;
				case 4:
					value.name=InventoryDatabase.Instance.Weapon[3].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;
				case 5:
					value.name=InventoryDatabase.Instance.Weapon[4].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;
					
				// Ids 6–10 reuse Weapon 0–4 with star sprite 1.
				case 6:
					value.name=InventoryDatabase.Instance.Weapon[0].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;
				case 7:
					value.name=InventoryDatabase.Instance.Weapon[1].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;
				case 8:
					value.name=InventoryDatabase.Instance.Weapon[2].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;
				case 9:
					value.name=InventoryDatabase.Instance.Weapon[3].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];					
					break;
				case 10:
					value.name=InventoryDatabase.Instance.Weapon[4].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;	
					
				// Ids 11–15 use star sprite 2.
				case 11:
					value.name=InventoryDatabase.Instance.Weapon[0].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;
				case 12:
					value.name=InventoryDatabase.Instance.Weapon[1].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;
				case 13:
					value.name=InventoryDatabase.Instance.Weapon[2].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;
				case 14:
					value.name=InventoryDatabase.Instance.Weapon[3].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;
				case 15:
					value.name=InventoryDatabase.Instance.Weapon[4].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;	
					
				// Ids 16–20 use star sprite 3.
				case 16:
					value.name=InventoryDatabase.Instance.Weapon[0].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;
				case 17:
					value.name=InventoryDatabase.Instance.Weapon[1].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;
				case 18:
					value.name=InventoryDatabase.Instance.Weapon[2].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;
				case 19:
					value.name=InventoryDatabase.Instance.Weapon[3].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;
				case 20:
					value.name=InventoryDatabase.Instance.Weapon[4].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;	
					
				// Ids 21–25 use star sprite 4, the last Weapon group.
				case 21:
					value.name=InventoryDatabase.Instance.Weapon[0].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;
				case 22:
					value.name=InventoryDatabase.Instance.Weapon[1].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;					
				case 23:
					value.name=InventoryDatabase.Instance.Weapon[2].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;					
				case 24:
					value.name=InventoryDatabase.Instance.Weapon[3].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;					
				case 25:
					value.name=InventoryDatabase.Instance.Weapon[4].name;
					value.sprIvn=InventoryDatabase.Instance.Weapon[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;					
					
				// Ids 26–30 switch to Armor 0–4 and restart at star sprite 0.
				case 26:
					value.name=InventoryDatabase.Instance.Armor[0].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;					
				case 27:
					value.name=InventoryDatabase.Instance.Armor[1].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;					
				case 28:
					value.name=InventoryDatabase.Instance.Armor[2].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;					
				case 29:
					value.name=InventoryDatabase.Instance.Armor[3].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;					
				case 30:
					value.name=InventoryDatabase.Instance.Armor[4].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;		
					
				// Ids 31–35 give Armor with star sprite 1.
				case 31:
					value.name=InventoryDatabase.Instance.Armor[0].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;					
				case 32:
					value.name=InventoryDatabase.Instance.Armor[1].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;					
				case 33:
					value.name=InventoryDatabase.Instance.Armor[2].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;					
				case 34:
					value.name=InventoryDatabase.Instance.Armor[3].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;					
				case 35:
					value.name=InventoryDatabase.Instance.Armor[4].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;		
					
				// Ids 36–40 give Armor with star sprite 2.
				case 36:
					value.name=InventoryDatabase.Instance.Armor[0].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;					
				case 37:
					value.name=InventoryDatabase.Instance.Armor[1].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;					
				case 38:
					value.name=InventoryDatabase.Instance.Armor[2].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;					
				case 39:
					value.name=InventoryDatabase.Instance.Armor[3].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;					
				case 40:
					value.name=InventoryDatabase.Instance.Armor[4].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;		
					
				// Ids 41–45 give Armor with star sprite 3.
				case 41:
					value.name=InventoryDatabase.Instance.Armor[0].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;					
				case 42:
					value.name=InventoryDatabase.Instance.Armor[1].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;					
				case 43:
					value.name=InventoryDatabase.Instance.Armor[2].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;					
				case 44:
					value.name=InventoryDatabase.Instance.Armor[3].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;					
				case 45:
					value.name=InventoryDatabase.Instance.Armor[4].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;		
					
				// Ids 46–50 give Armor with star sprite 4.
				case 46:
					value.name=InventoryDatabase.Instance.Armor[0].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;					
				case 47:
					value.name=InventoryDatabase.Instance.Armor[1].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;					
				case 48:
					value.name=InventoryDatabase.Instance.Armor[2].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;					
				case 49:
					value.name=InventoryDatabase.Instance.Armor[3].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;					
				case 50:
					value.name=InventoryDatabase.Instance.Armor[4].name;
					value.sprIvn=InventoryDatabase.Instance.Armor[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;		
					
				// Ids 51–55 switch to Ring 0–4 with star sprite 0.
				case 51:
					value.name=InventoryDatabase.Instance.Ring[0].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;					
				case 52:
					value.name=InventoryDatabase.Instance.Ring[1].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;					
				case 53:
					value.name=InventoryDatabase.Instance.Ring[2].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;				
				case 54:
					value.name=InventoryDatabase.Instance.Ring[3].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;					
				case 55:
					value.name=InventoryDatabase.Instance.Ring[4].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;		
					
				// Ids 56–60 give Ring with star sprite 1.
				case 56:
					value.name=InventoryDatabase.Instance.Ring[0].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;					
				case 57:
					value.name=InventoryDatabase.Instance.Ring[1].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;					
				case 58:
					value.name=InventoryDatabase.Instance.Ring[2].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;				
				case 59:
					value.name=InventoryDatabase.Instance.Ring[3].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;					
				case 60:
					value.name=InventoryDatabase.Instance.Ring[4].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;		
					
				// Ids 61–65 give Ring with star sprite 2.
				case 61:
					value.name=InventoryDatabase.Instance.Ring[0].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;					
				case 62:
					value.name=InventoryDatabase.Instance.Ring[1].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;					
				case 63:
					value.name=InventoryDatabase.Instance.Ring[2].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;				
				case 64:
					value.name=InventoryDatabase.Instance.Ring[3].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;					
				case 65:
					value.name=InventoryDatabase.Instance.Ring[4].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;		
					
				// Ids 66–70 give Ring with star sprite 3.
				case 66:
					value.name=InventoryDatabase.Instance.Ring[0].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;					
				case 67:
					value.name=InventoryDatabase.Instance.Ring[1].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;					
				case 68:
					value.name=InventoryDatabase.Instance.Ring[2].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;				
				case 69:
					value.name=InventoryDatabase.Instance.Ring[3].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;					
				case 70:
					value.name=InventoryDatabase.Instance.Ring[4].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;		
					
				// Ids 71–75 give Ring with star sprite 4.
				case 71:
					value.name=InventoryDatabase.Instance.Ring[0].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;					
				case 72:
					value.name=InventoryDatabase.Instance.Ring[1].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;					
				case 73:
					value.name=InventoryDatabase.Instance.Ring[2].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;				
				case 74:
					value.name=InventoryDatabase.Instance.Ring[3].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;					
				case 75:
					value.name=InventoryDatabase.Instance.Ring[4].name;
					value.sprIvn=InventoryDatabase.Instance.Ring[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;		
					
				// Ids 76–80 switch to Accessory 0–4 with star sprite 0.
				case 76:
					value.name=InventoryDatabase.Instance.Accessory[0].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;					
				case 77:
					value.name=InventoryDatabase.Instance.Accessory[1].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;					
				case 78:
					value.name=InventoryDatabase.Instance.Accessory[2].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;				
				case 79:
					value.name=InventoryDatabase.Instance.Accessory[3].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;					
				case 80:
					value.name=InventoryDatabase.Instance.Accessory[4].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[0];
					break;		
					
				// Ids 81–85 give Accessory with star sprite 1.
				case 81:
					value.name=InventoryDatabase.Instance.Accessory[0].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;					
				case 82:
					value.name=InventoryDatabase.Instance.Accessory[1].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;					
				case 83:
					value.name=InventoryDatabase.Instance.Accessory[2].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;				
				case 84:
					value.name=InventoryDatabase.Instance.Accessory[3].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;					
				case 85:
					value.name=InventoryDatabase.Instance.Accessory[4].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[1];
					break;		
					
				// Ids 86–90 give Accessory with star sprite 2.
				case 86:
					value.name=InventoryDatabase.Instance.Accessory[0].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;					
				case 87:
					value.name=InventoryDatabase.Instance.Accessory[1].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;					
				case 88:
					value.name=InventoryDatabase.Instance.Accessory[2].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;				
				case 89:
					value.name=InventoryDatabase.Instance.Accessory[3].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;					
				case 90:
					value.name=InventoryDatabase.Instance.Accessory[4].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[2];
					break;		
					
				// Ids 91–95 give Accessory with star sprite 3.
				case 91:
					value.name=InventoryDatabase.Instance.Accessory[0].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;					
				case 92:
					value.name=InventoryDatabase.Instance.Accessory[1].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;					
				case 93:
					value.name=InventoryDatabase.Instance.Accessory[2].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;				
				case 94:
					value.name=InventoryDatabase.Instance.Accessory[3].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;					
				case 95:
					value.name=InventoryDatabase.Instance.Accessory[4].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[3];
					break;		
					
				// Ids 96–100 give Accessory with star sprite 4.
				case 96:
					value.name=InventoryDatabase.Instance.Accessory[0].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[0].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;					
				case 97:
					value.name=InventoryDatabase.Instance.Accessory[1].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[1].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;					
				case 98:
					value.name=InventoryDatabase.Instance.Accessory[2].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[2].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;				
				case 99:
					value.name=InventoryDatabase.Instance.Accessory[3].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[3].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;					
				case 100:
					value.name=InventoryDatabase.Instance.Accessory[4].name;
					value.sprIvn=InventoryDatabase.Instance.Accessory[4].spr;
					value.sprStar=InventoryDatabase.Instance.sprStar[4];
					break;		
				// For the gold reward, the icon comes from this component's gold field, and the
				// star sprite is set to null, so callers must handle a missing star.
				case 101:
					value.name="gold";
					value.sprIvn=gold;
					value.sprStar=null;
					break;
				// Uses a fixed name literal and the jigPlayer1 sprite, again with a null star
				// sprite.
				case 106:
					value.name="manhnv1";
					value.sprIvn=jigPlayer1;
					value.sprStar=null;
					break;
			}
			// A fresh ValueItemBox is built on every call, so changing the returned value does not
			// affect later calls.
			return value;
		}
}
