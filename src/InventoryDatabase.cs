/*
 * Keeps the player's owned gear in four lists (weapons, armor, rings, accessories) saved in
 * PlayerPrefs, rolls new gear from per-type template arrays, and turns equipped gear into summed
 * stat bonuses and display text. Awake loads each list from a JSON string, and each method that
 * edits a list then rewrites that list's key through the matching SetData method. An item refers
 * back to its template by a type code 0..3 and a template index, and its star index picks which
 * range row of the template applies. Fractions rolled in 0..1 are mapped onto those ranges by
 * linear interpolation, both for stats and for text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using static BaseInventoryData;

/// <summary>
/// Singleton component that survives scene loads. Other code reaches it through Instance, so Awake
/// must have run before any call. The template arrays are public serialised fields, and no method
/// here fills them, so their contents come from the component's serialised data. They must hold
/// entries before any creation, text or stat method runs, because those methods index into them
/// directly.
/// </summary>
public class InventoryDatabase : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. When more than one component of this type wakes, Instance refers to
    /// whichever ran Awake last.
    /// </summary>
    public static InventoryDatabase Instance;
    /// <summary>
    /// Owned items of each type, each saved under a PlayerPrefs key with the same name as the
    /// field. The creation methods here add an item only to the list matching the type code they
    /// give it, so an item's typeInventory matches the list it sits in. Lookups by id scan one list
    /// at a time.
    /// </summary>
    public ListInventoryData listWeapon;
    public ListInventoryData listArmor;
    public ListInventoryData listRing;
    public ListInventoryData listAccessory;
    /// <summary>
    /// Templates, indexed by an item's indexInventory. Each entry supplies baseValue rows for the
    /// item's main stat and baseProperties for its bonuses. A row chosen by curStar holds a Value
    /// pair whose first and second entries are the two ends of a range. An item's rolled fraction
    /// picks a point between those ends.
    /// </summary>
    public BaseInventoryData[] Weapon;
    public BaseInventoryData[] Armor;
    public BaseInventoryData[] Ring;
    public BaseInventoryData[] Accessory;

    public Sprite[] sprFrame;
    public Sprite[] sprStar;
    public Sprite[] sprelement;
    /// <summary>
    /// Reference point for item ids. The id generators take the milliseconds between this moment
    /// and the current UTC time, so new ids grow with wall-clock time.
    /// </summary>
    private static readonly DateTime StartOfEpoch = new DateTime(1970, 1, 1);
    public string level;
    /// <summary>
    /// Runs when the component loads. It publishes the instance and keeps the object alive across
    /// scenes, then fills each of the four lists from its own key. A list whose key is missing or
    /// holds an empty string starts as a newly constructed ListInventoryData and is not written
    /// back until a SetData method runs for it.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        // Keeps this object, with its loaded lists and the Instance reference, alive across scene
        // loads. The lists are therefore read from PlayerPrefs only when an Awake runs, not on
        // every scene change.
        DontDestroyOnLoad(gameObject);

        // A missing key and an empty stored string both lead to a new container instead of a
        // parse. Any other stored text is handed to JsonUtility as it is.
        if (!PlayerPrefs.HasKey("listWeapon") || PlayerPrefs.GetString("listWeapon") == string.Empty)
        {
            listWeapon = new ListInventoryData();
        }
        else
        {
            // Reads back the JSON that SetDataWeapon wrote. Only fields that JsonUtility
            // serialises on ListInventoryData and the types it contains survive a save and load
            // cycle.
            listWeapon = JsonUtility.FromJson<ListInventoryData>(PlayerPrefs.GetString("listWeapon"));
        }


        // Same pattern as the weapon list, using its own key. The four keys are read
        // independently, so one list can start empty while others load saved items.
        if (!PlayerPrefs.HasKey("listArmor") || PlayerPrefs.GetString("listArmor") == string.Empty)
        {
            listArmor = new ListInventoryData();
        }
        else
        {
            listArmor = JsonUtility.FromJson<ListInventoryData>(PlayerPrefs.GetString("listArmor"));
        }


        if (!PlayerPrefs.HasKey("listRing") || PlayerPrefs.GetString("listRing") == string.Empty)
        {
            listRing = new ListInventoryData();
        }
        else
        {
            listRing = JsonUtility.FromJson<ListInventoryData>(PlayerPrefs.GetString("listRing"));
        }


        if (!PlayerPrefs.HasKey("listAccessory") || PlayerPrefs.GetString("listAccessory") == string.Empty)
        {
            listAccessory = new ListInventoryData();
        }
        else
        {
            listAccessory = JsonUtility.FromJson<ListInventoryData>(PlayerPrefs.GetString("listAccessory"));
        }
    }
    /// <summary>
    /// Raises the stored item's star by one. It finds the item with the same id in the list chosen
    /// by the argument's typeInventory, increments curStar on that stored object and saves the
    /// list. The argument is used only for its type and id, so a separate object with the same id
    /// keeps its old curStar. An unknown type or id changes nothing and saves nothing.
    /// </summary>
    public void UpgradeInv(BaseInventory baseInventory)
    {
        // Type codes 0..3 select weapon, armor, ring and accessory throughout this class. Any
        // other code falls through the switch with no effect.
        switch (baseInventory.typeInventory)
        {
            case 0:
                // Linear scan by exact id. Ids made here differ from every id already in the list
                // when they are created, so the first match is taken as the item.
                for (int j = 0; j < listWeapon.listInventory.Count; j++)
                {
                    if (listWeapon.listInventory[j].id == baseInventory.id)
                    {
                        // curStar is used directly as the row index in every template lookup.
                        // After this step, stat and text lookups for the item read the next row,
                        // for example row 1 instead of row 0 after going from curStar 0 to 1.
                        listWeapon.listInventory[j].curStar++;
                        // The list is saved right after the change. break then ends the scan at
                        // the first match, so one call upgrades at most one item.
                        SetDataWeapon();
                        break;
                    }
                }
                break;
            case 1:
                for (int j = 0; j < listArmor.listInventory.Count; j++)
                {
                    if (listArmor.listInventory[j].id == baseInventory.id)
                    {
                        listArmor.listInventory[j].curStar++;
                        SetDataArmor();
                        break;
                    }
                }
                break;
            case 2:
                for (int j = 0; j < listRing.listInventory.Count; j++)
                {
                    if (listRing.listInventory[j].id == baseInventory.id)
                    {
                        listRing.listInventory[j].curStar++;
                        SetDataRing();
                        break;
                    }
                }
                break;
            case 3:
                for (int j = 0; j < listAccessory.listInventory.Count; j++)
                {
                    if (listAccessory.listInventory[j].id == baseInventory.id)
                    {
                        listAccessory.listInventory[j].curStar++;
                        SetDataAccessory();
                        break;
                    }
                }
                break;
        }

    }
    /// <summary>
    /// Makes a fixed weapon from template Weapon[0] with exactly one bonus, drawn only from that
    /// template's quality-0 properties, at star 1. It then adds the weapon to the weapon list and
    /// saves. Unlike the three-argument CreateInventory, it does not check the slot limit first, so
    /// the weapon is stored whatever the unequipped count is. Weapon[0] needs at least one property
    /// with IdQuality 0 for the pick below to have an id to read.
    /// </summary>
    public BaseInventory CreateInventoryTur()
    {
        BaseInventory baseInventory = new BaseInventory();
        int countProperty = 1;
        List<int> listId = new List<int>();
        BaseInventoryData template = new BaseInventoryData();
        // The first weapon template is always used. The new object created on the line above is
        // replaced straight away by this reference and is not used.
        template = Weapon[0];
        for (int j = 0; j < template.baseProperties.Length; j++)
        {
            // Only properties whose IdQuality is 0 become candidates. Properties of any other
            // quality are left out for this weapon.
            int curQuality = template.baseProperties[j].IdQuality;

            switch (curQuality)
            {
                case 0:
                    listId.Add(template.baseProperties[j].Id);
                    break;
            }
        }
        // Fraction from 0 to 1 with both ends possible. It is later interpolated across the
        // template's base range for the weapon's star row.
        float randomBaseValue = UnityEngine.Random.Range(0f, 1f);
        ValueProperties[] valueProperties = new ValueProperties[countProperty];
        // countProperty is 1, so this loop runs once and fills slot 0.
        for (int j = 0; j < countProperty; j++)
        {
            int index = 0;

            // Integer Range leaves out its upper bound, so index runs from 0 to listId.Count - 1.
            // With three candidate ids, each has a one-in-three chance.
            index = UnityEngine.Random.Range(0, listId.Count);
            valueProperties[0] = new ValueProperties();
            valueProperties[0].Id = listId[index];
            // The chosen id is removed from the candidate list, as in the quality-pool version
            // below, so it cannot be drawn again within this call.
            listId.RemoveAt(index);
            valueProperties[0].Value = UnityEngine.Random.Range(0f, 1f);
        }

        // Type 0 and template index 0 match the template read above. countStar 1 becomes curStar 0
        // inside the overload.
        baseInventory = CreateInventory(0, 0, randomBaseValue, valueProperties, 1);
        // Stored and saved at once, so the returned object is the same reference that sits in
        // listWeapon.
        listWeapon.listInventory.Add(baseInventory);
        SetDataWeapon();
        return baseInventory;
    }

    /// <summary>
    /// Rolls a new item of the given type from template indexe. It decides how many bonuses to
    /// give, sorts the template's property ids into four quality pools, and draws that many ids
    /// with a bias toward low quality, rolling a fraction for each. It then builds the item through
    /// the five-argument overload. The item is added and saved only when CheckCountSlot allows
    /// another unequipped item, but it is returned either way.
    /// </summary>
    public BaseInventory CreateInventory(int indexe, int Type, int countStar)
    {
        BaseInventory baseInventory = new BaseInventory();
        int countProperty = 1;
        // Each threshold needs a float roll above it, so the chances per item work out as follows.
        // One bonus: 60%. Two: 0.4 × 0.75 = 30%. Three: 0.4 × 0.25 × 0.85 = 8.5%. Four: 0.4 × 0.25
        // × 0.15 = 1.5%. The count may still be cut down further below.
        if (UnityEngine.Random.Range(0, 100f) > 60)
        {
            countProperty = 2;
            if (UnityEngine.Random.Range(0, 100f) > 75)
            {
                countProperty = 3;
                if (UnityEngine.Random.Range(0, 100f) > 85)
                {
                    countProperty = 4;
                }
            }
        }
        // Candidate ids grouped by the template's IdQuality 0..3. Each id taken later is removed
        // from its pool, so a pool entry is used at most once per item.
        List<int> listIdNormal = new List<int>();
        List<int> listIdRare = new List<int>();
        List<int> listIdSEpic = new List<int>();
        List<int> listIdLegend = new List<int>();
        BaseInventoryData template = new BaseInventoryData();
        // A Type outside 0..3 leaves template as an empty BaseInventoryData. Its baseProperties
        // is then whatever that type initialises.
        switch (Type)
        {
            case 0:
                // indexe is not range-checked here. It must be a valid index into the array for
                // the chosen type, or the array access throws.
                template = Weapon[indexe];
                break;
            case 1:
                template = Armor[indexe];
                break;
            case 2:
                template = Ring[indexe];
                break;
            case 3:
                template = Accessory[indexe];
                break;
        }
        // Sorts every template property into a pool by its IdQuality. A property whose quality is
        // outside 0..3 lands in no pool and can never be rolled for this item.
        for (int j = 0; j < template.baseProperties.Length; j++)
        {
            int curQuality = template.baseProperties[j].IdQuality;

            switch (curQuality)
            {
                case 0:
                    listIdNormal.Add(template.baseProperties[j].Id);
                    break;
                case 1:
                    listIdRare.Add(template.baseProperties[j].Id);
                    break;
                case 2:
                    listIdSEpic.Add(template.baseProperties[j].Id);
                    break;
                case 3:
                    listIdLegend.Add(template.baseProperties[j].Id);
                    break;
            }
        }
        // An item never gets more bonuses than its template has properties to pick from.
        countProperty = Mathf.Min(countProperty, listIdNormal.Count + listIdRare.Count + listIdSEpic.Count + listIdLegend.Count);
        // Base fraction from 0 to 1. The five-argument overload stores it as the item's baseValue
        // for later interpolation of the main stat.
        float randomBaseValue = UnityEngine.Random.Range(0f, 1f);
        ValueProperties[] valueProperties = new ValueProperties[countProperty];
        // Each pass fills slot j. When a roll leads to an empty pool, the branch does j--, so the
        // loop's j++ comes back to the same slot with fresh rolls. countProperty was capped to the
        // total pool size, and each filled slot removes one id. So at least one pool still holds
        // an id on every pass, and retries end once a roll reaches a non-empty pool.
        for (int j=0; j<countProperty; j++)
        {
            int index = 0;

            // A new object is created on every pass. On a retry, the same slot is overwritten with
            // another new object, so no half-filled entry stays behind.
            valueProperties[j] = new ValueProperties();
            // The starting tier is the lowest pool that still has ids: normal if any are left,
            // else rare, else epic, else legend. Each step up from there needs its own roll, so
            // higher tiers stay rarer even after the lower pools run out.
            if (listIdNormal.Count <= 0)
            {
                if (listIdRare.Count <= 0)
                {
                    if (listIdSEpic.Count <= 0)
                    {
                        if (listIdLegend.Count <= 0)
                        {
                            j--;
                        }
                        else
                        {
                            // Only legend ids are left, so one is taken with no further roll.
                            index = UnityEngine.Random.Range(0, listIdLegend.Count);
                            valueProperties[j].Id = listIdLegend[index];
                            listIdLegend.RemoveAt(index);
                            valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                        }
                    }
                    else
                    {
                        // Epic is the lowest non-empty pool. An integer roll of 86..99 (14 of the
                        // 100 values) tries legend instead; the other 86% takes an epic id.
                        if (UnityEngine.Random.Range(0, 100) > 85)
                        {
                            if (listIdLegend.Count <= 0)
                            {
                                // No legend id is left, so the slot is undone and rolled again.
                                // continue here and the plain j-- in the other branches behave the
                                // same, because nothing follows them in the loop body.
                                j--;
                                continue;
                            }
                            index = UnityEngine.Random.Range(0, listIdLegend.Count);
                            valueProperties[j].Id = listIdLegend[index];
                            listIdLegend.RemoveAt(index);
                            valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                        }
                        else
                        {
                            // The epic id is removed from its pool, so a later slot of this item
                            // cannot take it again.
                            index = UnityEngine.Random.Range(0, listIdSEpic.Count);
                            valueProperties[j].Id = listIdSEpic[index];
                            listIdSEpic.RemoveAt(index);
                            valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                        }
                    }
                }
                else
                {
                    // Rare is the lowest non-empty pool. A roll of 76..99 (24%) tries to move up
                    // to epic; 0..75 takes a rare id.
                    if (UnityEngine.Random.Range(0, 100) > 75)
                    {
                        // The step up found epic empty. The slot falls through to legend if legend
                        // has ids, and is retried otherwise.
                        if (listIdSEpic.Count <= 0)
                        {
                            if (listIdLegend.Count <= 0)
                            {
                                j--;
                            }
                            else
                            {
                                index = UnityEngine.Random.Range(0, listIdLegend.Count);
                                valueProperties[j].Id = listIdLegend[index];
                                listIdLegend.RemoveAt(index);
                                valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                            }

                        }
                        else
                        {
                            // Epic is available, and a second roll of 86..99 (14%) tries legend.
                            // Starting from rare, a legend therefore needs 0.24 × 0.14, about 3.4%
                            // of passes.
                            if (UnityEngine.Random.Range(0, 100) > 85)
                            {
                                if (listIdLegend.Count <= 0)
                                {
                                    j--;
                                }
                                else
                                {
                                    index = UnityEngine.Random.Range(0, listIdLegend.Count);
                                    valueProperties[j].Id = listIdLegend[index];
                                    listIdLegend.RemoveAt(index);
                                    valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                                }

                            }
                            else
                            {
                                // Epic pick after a failed legend roll. From the rare start this
                                // happens in about 0.24 × 0.86, roughly 20.6% of passes.
                                index = UnityEngine.Random.Range(0, listIdSEpic.Count);
                                valueProperties[j].Id = listIdSEpic[index];
                                listIdSEpic.RemoveAt(index);
                                valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                            }
                        }
                    }
                    else
                    {
                        // Rare pick, taken in 76% of passes from the rare start.
                        index = UnityEngine.Random.Range(0, listIdRare.Count);
                        valueProperties[j].Id = listIdRare[index];
                        listIdRare.RemoveAt(index);
                        valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                    }

                }
            }
            else
            {
                // Normal ids remain. A roll of 61..99 (39%) tries to move up; 0..60 (61%) takes a
                // normal id. With every pool non-empty, the chances per slot are about 61% normal,
                // 0.39 × 0.76 ≈ 29.6% rare, 0.39 × 0.24 × 0.86 ≈ 8.1% epic and 0.39 × 0.24 × 0.14
                // ≈ 1.3% legend.
                if (UnityEngine.Random.Range(0, 100) > 60)
                {
                    // Rare is empty, so the climb goes straight to the epic logic with the same
                    // 14% legend roll, or to legend alone when epic is also empty.
                    if (listIdRare.Count <= 0)
                    {
                        if (listIdSEpic.Count <= 0)
                        {
                            if (listIdLegend.Count <= 0)
                            {
                                j--;
                            }
                            else
                            {
                                index = UnityEngine.Random.Range(0, listIdLegend.Count);
                                valueProperties[j].Id = listIdLegend[index];
                                listIdLegend.RemoveAt(index);
                                valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                            }
                        }
                        else
                        {
                            // Same 86..99 legend roll as in the rare-start branch, reached here
                            // after normal was passed over and rare was found empty.
                            if (UnityEngine.Random.Range(0, 100) > 85)
                            {
                                if (listIdLegend.Count <= 0)
                                {
                                    j--;
                                }
                                else
                                {
                                    index = UnityEngine.Random.Range(0, listIdLegend.Count);
                                    valueProperties[j].Id = listIdLegend[index];
                                    listIdLegend.RemoveAt(index);
                                    valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                                }
                            }
                            else
                            {
                                index = UnityEngine.Random.Range(0, listIdSEpic.Count);
                                valueProperties[j].Id = listIdSEpic[index];
                                listIdSEpic.RemoveAt(index);
                                valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                            }
                        }
                    }
                    else
                    {
                        // Rare is present. The same 24% roll used in the rare-start branch decides
                        // between taking rare and trying the epic and legend steps.
                        if (UnityEngine.Random.Range(0, 100) > 75)
                        {
                            if (listIdSEpic.Count <= 0)
                            {
                                if (listIdLegend.Count <= 0)
                                {
                                    j--;
                                }
                                else
                                {
                                    index = UnityEngine.Random.Range(0, listIdLegend.Count);
                                    valueProperties[j].Id = listIdLegend[index];
                                    listIdLegend.RemoveAt(index);
                                    valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                                }

                            }
                            else
                            {
                                // The last step of the full climb. Reaching legend from normal
                                // means passing all three rolls in turn: above 60, then above 75,
                                // then above 85.
                                if (UnityEngine.Random.Range(0, 100) > 85)
                                {
                                    if (listIdLegend.Count <= 0)
                                    {
                                        j--;
                                    }
                                    else
                                    {
                                        index = UnityEngine.Random.Range(0, listIdLegend.Count);
                                        valueProperties[j].Id = listIdLegend[index];
                                        listIdLegend.RemoveAt(index);
                                        valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                                    }

                                }
                                else
                                {
                                    // Epic pick on the climb from normal. This is the 8.1% case
                                    // when every pool has ids.
                                    index = UnityEngine.Random.Range(0, listIdSEpic.Count);
                                    valueProperties[j].Id = listIdSEpic[index];
                                    listIdSEpic.RemoveAt(index);
                                    valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                                }
                            }
                        }
                        else
                        {
                            // Rare pick on the climb from normal: 39% × 76% of passes when rare
                            // has ids.
                            index = UnityEngine.Random.Range(0, listIdRare.Count);
                            valueProperties[j].Id = listIdRare[index];
                            listIdRare.RemoveAt(index);
                            valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                        }

                    }
                }
                else
                {
                    // The most common outcome. A normal id is taken whenever the first roll is
                    // 0..60 and normal ids remain.
                    index = UnityEngine.Random.Range(0, listIdNormal.Count);
                    valueProperties[j].Id = listIdNormal[index];
                    listIdNormal.RemoveAt(index);
                    valueProperties[j].Value = UnityEngine.Random.Range(0f, 1f);
                }
            }
        }
        
        // The overload assigns the id, type, template index, base fraction and curStar, and copies
        // the rolled bonuses into a new array.
        baseInventory = CreateInventory(indexe, Type, randomBaseValue, valueProperties, countStar);
        // Counts the unequipped items already stored, without this new one. When that count has
        // already reached the slot limit, the item is returned but neither added nor saved, so
        // callers cannot tell from the return value alone whether it was stored.
        if (CheckCountSlot())
        {
            // Type picks both the list and the save method. A Type outside 0..3 adds nothing, even
            // when there is room.
            switch (Type)
            {
                case 0:
                    listWeapon.listInventory.Add(baseInventory);
                    SetDataWeapon();
                    break;
                case 1:
                    listArmor.listInventory.Add(baseInventory);
                    SetDataArmor();
                    break;
                case 2:
                    listRing.listInventory.Add(baseInventory);
                    SetDataRing();
                    break;
                case 3:
                    listAccessory.listInventory.Add(baseInventory);
                    SetDataAccessory();
                    break;
            }
        }
        return baseInventory;
    }

    /// <summary>
    /// Adds one random item and returns nothing. The type, template index, base fraction and bonus
    /// count are all random, and each bonus id is drawn from the whole template with no quality
    /// weighting. The item is built at star 1 and added and saved without checking the slot limit.
    /// </summary>
    public void CreateRndInventory()
    {
        // Integer Range leaves out the top, giving type 0..3 with equal chances.
        int randomType = UnityEngine.Random.Range(0, 4);
        // Template index 0..4. Each of the four template arrays needs at least five entries for
        // every roll to stay in range.
        int randomIndex = UnityEngine.Random.Range(0, 5);
        float randomBaseValue = UnityEngine.Random.Range(0f, 1f);
        // One to four bonuses, each count with a one-in-four chance. This is flatter than the
        // weighted count in CreateInventory.
        int countProperty = UnityEngine.Random.Range(1, 5);
        ValueProperties[] valueProperties = new ValueProperties[countProperty];
        for(int i = 0; i < countProperty; i++)
        {
            // Picks are independent and nothing is removed between them, so the same property id
            // can appear in more than one slot of this item.
            ValueProperties value = new ValueProperties();
            switch (randomType)
            {
                case 0:
                    // Picks a random entry from the chosen template's baseProperties. That
                    // template needs at least one property for the index to be valid.
                    value.Id = Weapon[randomIndex].baseProperties[UnityEngine.Random.Range(0, Weapon[randomIndex].baseProperties.Length)].Id;
                    value.Value = UnityEngine.Random.Range(0f, 1f);
                    break;
                case 1:
                    value.Id = Armor[randomIndex].baseProperties[UnityEngine.Random.Range(0, Armor[randomIndex].baseProperties.Length)].Id;
                    value.Value = UnityEngine.Random.Range(0f, 1f);
                    break;
                case 2:
                    value.Id = Ring[randomIndex].baseProperties[UnityEngine.Random.Range(0, Ring[randomIndex].baseProperties.Length)].Id;
                    value.Value = UnityEngine.Random.Range(0f, 1f);
                    break;
                case 3:
                    value.Id = Accessory[randomIndex].baseProperties[UnityEngine.Random.Range(0, Accessory[randomIndex].baseProperties.Length)].Id;
                    value.Value = UnityEngine.Random.Range(0f, 1f);
                    break;
            }
            // Each slot gets its own object, so the bonuses do not share state.
            valueProperties[i] = value;
        }
        // The same type code that chose the properties now chooses the list and the save method.
        switch (randomType)
        {
            case 0:
                // The id is generated from the list as it stands before this add, so it differs
                // from every id already stored there.
                listWeapon.listInventory.Add(CreateInventory(randomIndex, randomType, randomBaseValue, valueProperties, 1));
                SetDataWeapon();
                break;
            case 1:
                listArmor.listInventory.Add(CreateInventory(randomIndex, randomType, randomBaseValue, valueProperties, 1));
                SetDataArmor();
                break;
            case 2:
                listRing.listInventory.Add(CreateInventory(randomIndex, randomType, randomBaseValue, valueProperties, 1));
                SetDataRing();
                break;
            case 3:
                listAccessory.listInventory.Add(CreateInventory(randomIndex, randomType, randomBaseValue, valueProperties, 1));
                SetDataAccessory();
                break;
        }
    }
    /// <summary>
    /// Assembles a BaseInventory from parts that are already rolled. It does not touch any list or
    /// PlayerPrefs; callers decide whether to store the result. countStar is one-based, with 1
    /// meaning the first range row. The id comes from the per-type generator, which checks the list
    /// as it is at the moment of this call.
    /// </summary>
    public BaseInventory CreateInventory(int indexGear, int typeInventory, float baseValue,
        ValueProperties[] arrayProperties, int countStar = 1)
    {
        BaseInventory r = new BaseInventory();
        // A typeInventory outside 0..3 leaves r.id at whatever a new BaseInventory holds. The
        // remaining fields are still set below.
        switch (typeInventory)
        {
            case 0:
                r.id = GetIdWeapon();
                break;
            case 1:
                r.id = GetIdArmor();
                break;
            case 2:
                r.id = GetIdRing();
                break;
            case 3:
                r.id = GetIdAccessory();
                break;
        }


        r.typeInventory = typeInventory;
        r.indexInventory = indexGear;
        r.baseValue = baseValue;
        // For example, countStar 1 gives curStar 0 and countStar 3 gives curStar 2. Every lookup
        // uses curStar directly as a row index, so countStar must be at least 1 and no larger than
        // the template's row count.
        r.curStar = countStar - 1;
        // Filled slot by slot into a new array. Replacing an entry in the caller's array later
        // does not change r.ArrayProperties; the entries themselves are assigned as they are.
        r.ArrayProperties = new ValueProperties[arrayProperties.Length];
        for (int i = 0; i < arrayProperties.Length; i++)
        {
            r.ArrayProperties[i] = arrayProperties[i];
        }
        return r;
    }

    /// <summary>
    /// Serialises the whole weapon list to JSON and overwrites the listWeapon key, which Awake
    /// reads at the next start. Every method here that changes a list calls the matching SetData
    /// method afterwards.
    /// </summary>
    public void SetDataWeapon()
    {
        PlayerPrefs.SetString("listWeapon", JsonUtility.ToJson(listWeapon));
    }
    /// <summary>
    /// Same as SetDataWeapon, for the armor list and its key.
    /// </summary>
    public void SetDataArmor()
    {
        PlayerPrefs.SetString("listArmor", JsonUtility.ToJson(listArmor));
    }
    /// <summary>
    /// Same as SetDataWeapon, for the ring list and its key.
    /// </summary>
    public void SetDataRing()
    {
        PlayerPrefs.SetString("listRing", JsonUtility.ToJson(listRing));
    }
    /// <summary>
    /// Same as SetDataWeapon, for the accessory list and its key.
    /// </summary>
    public void SetDataAccessory()
    {
        PlayerPrefs.SetString("listAccessory", JsonUtility.ToJson(listAccessory));
    }

    /// <summary>
    /// Returns the display line for weapon bonus idPro on template indexW at star row curStar,
    /// where value is the item's rolled fraction. Each case finds the template property with that
    /// id, interpolates its range, rounds the result to two decimals and places it in that bonus's
    /// text. An id with no case, or one the template lacks, returns null.
    /// </summary>
    public string GetPropertiesWepon(int indexW, int curStar, int idPro, float value)
    {
        string result = null;
        float curValue = 0;
        switch (idPro)
        {
            case 0:
                for (int j = 0; j < Weapon[indexW].baseProperties.Length; j++)
                {
                    // Matches by property id rather than by position, because items store ids, not
                    // template indexes. The first match returns.
                    if (Weapon[indexW].baseProperties[j].Id == idPro)
                    {
                        // Linear interpolation: low + value × (high − low). With a row of 10 and
                        // 20 and value 0.25, this gives 10 + 0.25 × 10 = 12.5. value 0 gives the
                        // first end and value 1 the second.
                        curValue = Weapon[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Weapon[indexW].baseProperties[j].Value[curStar].Value[1] - Weapon[indexW].baseProperties[j].Value[curStar].Value[0]);
                        // Rounded for display only. GetValueInventory adds the unrounded number,
                        // so a shown 12.35 can be 12.3456 in the summed stats.
                        curValue = (float)Math.Round(curValue, 2);
                        // The float is joined to the text with the current culture's number
                        // format, so the decimal separator follows the device locale.
                        result = "Critical Chance +" + curValue + "%";
                        return result;
                    }
                }
                break;
            case 1:
                for (int j = 0; j < Weapon[indexW].baseProperties.Length; j++)
                {
                    if (Weapon[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Weapon[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Weapon[indexW].baseProperties[j].Value[curStar].Value[1] - Weapon[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Id 1 shows no percent sign. In the stat sum it feeds critDamageConstant,
                        // while the accessory's id 1, which is shown with a percent sign, feeds
                        // critDamagePer.
                        result = "Critical Damage +" + curValue + "";
                        return result;
                    }
                }
                break;
            case 2:
                for (int j = 0; j < Weapon[indexW].baseProperties.Length; j++)
                {
                    if (Weapon[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Weapon[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Weapon[indexW].baseProperties[j].Value[curStar].Value[1] - Weapon[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Ids 2 and 3 share the same wording. Id 2 carries a percent sign and
                        // feeds increaseDamagePer; id 3 has none and feeds increaseDamageConstant,
                        // where the weapon's base stat also goes.
                        result = "Base Damage +" + curValue + "%";
                        return result;
                    }
                }
                break;
            case 3:
                for (int j = 0; j < Weapon[indexW].baseProperties.Length; j++)
                {
                    if (Weapon[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Weapon[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Weapon[indexW].baseProperties[j].Value[curStar].Value[1] - Weapon[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Base Damage +" + curValue;
                        return result;
                    }
                }
                break;
            case 4:
                for (int j = 0; j < Weapon[indexW].baseProperties.Length; j++)
                {
                    if (Weapon[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Weapon[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Weapon[indexW].baseProperties[j].Value[curStar].Value[1] - Weapon[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Id 4 is added into heallingConstant when stats are summed.
                        result = "Health Per Hit " + curValue +"";
                        return result;
                    }
                }
                break;
            case 5:
                for (int j = 0; j < Weapon[indexW].baseProperties.Length; j++)
                {
                    if (Weapon[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Weapon[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Weapon[indexW].baseProperties[j].Value[curStar].Value[1] - Weapon[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Instant Kill " + curValue + "%";
                        return result;
                    }
                }
                break;
            case 6:
                for (int j = 0; j < Weapon[indexW].baseProperties.Length; j++)
                {
                    if (Weapon[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Weapon[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Weapon[indexW].baseProperties[j].Value[curStar].Value[1] - Weapon[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Id 6 is added into heallingPerDamage.
                        result = "Life Steal " + curValue + "% Per Hit";
                        return result;
                    }
                }
                break;
            case 7:
                for (int j = 0; j < Weapon[indexW].baseProperties.Length; j++)
                {
                    if (Weapon[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Weapon[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Weapon[indexW].baseProperties[j].Value[curStar].Value[1] - Weapon[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Id 7 feeds ArmorPen, which ring id 7 also adds to.
                        result = "Armor Penetration +" + curValue + "% ";
                        return result;
                    }
                }
                break;

        }
        // Reached only when no case matched or the template has no property with this id; the
        // result is still null then.
        return result;
    }
    /// <summary>
    /// Same lookup and interpolation as the weapon version, over the Armor templates, for armor ids
    /// 0..6. Ids 5 and 6 return fixed text once the template has the id, without reading value or
    /// curStar.
    /// </summary>
    public string GetPropertiesArmor(int indexW, int curStar, int idPro, float value)
    {
        string result = null;
        float curValue = 0;
        switch (idPro)
        {
            case 0:
                for (int j = 0; j < Armor[indexW].baseProperties.Length; j++)
                {
                    if (Armor[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Armor[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Armor[indexW].baseProperties[j].Value[curStar].Value[1] - Armor[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Id 0 feeds armorConstant, where the armor's base stat also goes, so both
                        // add to one total.
                        result = "Base Armor +"+curValue+"";
                        return result;
                    }
                }
                break;
            case 1:
                for (int j = 0; j < Armor[indexW].baseProperties.Length; j++)
                {
                    if (Armor[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Armor[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Armor[indexW].baseProperties[j].Value[curStar].Value[1] - Armor[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Id 1 feeds HpConstant, which the accessory's base stat also adds to.
                        result = "Max Health +" + curValue + "";
                        return result;
                    }
                }
                break;
            case 2:
                for (int j = 0; j < Armor[indexW].baseProperties.Length; j++)
                {
                    if (Armor[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Armor[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Armor[indexW].baseProperties[j].Value[curStar].Value[1] - Armor[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Ids 2 and 3 show amounts per level. The stat sum keeps them apart in
                        // armorPerLv and hpPerLv, separate from the flat values of ids 0 and 1.
                        result = "Base Armor +"+curValue + " Per Level";
                        return result;
                    }
                }
                break;
            case 3:
                for (int j = 0; j < Armor[indexW].baseProperties.Length; j++)
                {
                    if (Armor[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Armor[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Armor[indexW].baseProperties[j].Value[curStar].Value[1] - Armor[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Max Health +"+curValue + " Per Level";
                        return result;
                    }
                }
                break;
            case 4:
                for (int j = 0; j < Armor[indexW].baseProperties.Length; j++)
                {
                    if (Armor[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Armor[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Armor[indexW].baseProperties[j].Value[curStar].Value[1] - Armor[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Id 4 is added into reflectDamage.
                        result = "Reflect " + curValue + "% Damage";
                        return result;
                    }
                }
                break;
            case 5:
                for (int j = 0; j < Armor[indexW].baseProperties.Length; j++)
                {
                    if (Armor[indexW].baseProperties[j].Id == idPro)
                    {
                        // The text has no number. In GetValueInventory the interpolated number for
                        // id 5 is still added into notHitAnim.
                        result = "Inmune To Stagger";
                        return result;
                    }
                }
                break;
            case 6:
                for (int j = 0; j < Armor[indexW].baseProperties.Length; j++)
                {
                    if (Armor[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Ingnore Counter Elemental Damage";
                        return result;
                    }
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// Ring text for ids 0..7, using the same range lookup. Each text pairs with a field in the
    /// stat sum, for example id 0 with hpPer (a percentage, unlike armor's flat HpConstant) and id
    /// 1 with cooldown.
    /// </summary>
    public string GetPropertiesRing(int indexW, int curStar, int idPro, float value)
    {
        string result = null;
        float curValue = 0;
        switch (idPro)
        {
            case 0:
                for (int j = 0; j < Ring[indexW].baseProperties.Length; j++)
                {
                    if (Ring[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Ring[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Ring[indexW].baseProperties[j].Value[curStar].Value[1] - Ring[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Max Health +" + curValue + "%";
                        return result;
                    }
                }
                break;
            case 1:
                for (int j = 0; j < Ring[indexW].baseProperties.Length; j++)
                {
                    if (Ring[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Ring[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Ring[indexW].baseProperties[j].Value[curStar].Value[1] - Ring[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Skill Cooldown +" + curValue + "%";
                        return result;
                    }
                }
                break;
            case 2:
                for (int j = 0; j < Ring[indexW].baseProperties.Length; j++)
                {
                    if (Ring[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Ring[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Ring[indexW].baseProperties[j].Value[curStar].Value[1] - Ring[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Ring ids 2, 3, 5 and 6 have the same wording as accessory ids 4, 5, 6
                        // and 8. Each such pair feeds the same field (increaseGold, luckyitem,
                        // goldbonus and lucky), so a ring and an accessory with matching text add
                        // together.
                        result = "Drop Double Coin Chance +" + curValue + "%";
                        return result;
                    }
                }
                break;
            case 3:
                for (int j = 0; j < Ring[indexW].baseProperties.Length; j++)
                {
                    if (Ring[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Ring[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Ring[indexW].baseProperties[j].Value[curStar].Value[1] - Ring[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Item Drop Chance +" + curValue + "%";
                        return result;
                    }
                }
                break;
            case 4:
                for (int j = 0; j < Ring[indexW].baseProperties.Length; j++)
                {
                    if (Ring[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Ring[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Ring[indexW].baseProperties[j].Value[curStar].Value[1] - Ring[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Id 4 is added into evadePer.
                        result = "Dodge Chance +" + curValue + "%";
                        return result;
                    }
                }
                break;
            case 5:
                for (int j = 0; j < Ring[indexW].baseProperties.Length; j++)
                {
                    if (Ring[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Ring[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Ring[indexW].baseProperties[j].Value[curStar].Value[1] - Ring[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Coin Bonus +" + curValue + "%";
                        return result;
                    }
                }
                break;
            case 6:
                for (int j = 0; j < Ring[indexW].baseProperties.Length; j++)
                {
                    if (Ring[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Ring[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Ring[indexW].baseProperties[j].Value[curStar].Value[1] - Ring[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Lucky +" + curValue + "%";
                        return result;
                    }
                }
                break;
            case 7:
                for (int j = 0; j < Ring[indexW].baseProperties.Length; j++)
                {
                    if (Ring[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Ring[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Ring[indexW].baseProperties[j].Value[curStar].Value[1] - Ring[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Id 7 feeds ArmorPen together with weapon id 7.
                        result = "Armor Penetration +"+curValue+"%";
                        return result;
                    }
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// Accessory text for nine ids, 0..8, using the same range lookup as the other three types. Ids
    /// outside that set, or missing from the template, return null.
    /// </summary>
    public string GetPropertiesAccessory(int indexW, int curStar, int idPro, float value)
    {
        string result = null;
        float curValue = 0;
        switch (idPro)
        {
            case 0:
                for (int j = 0; j < Accessory[indexW].baseProperties.Length; j++)
                {
                    if (Accessory[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Accessory[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Accessory[indexW].baseProperties[j].Value[curStar].Value[1] - Accessory[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Id 0 feeds increaseSkillDamage; id 1 below feeds critDamagePer.
                        result = "Skill Damage +" + curValue + "%";
                        return result;
                    }
                }
                break;
            case 1:
                for (int j = 0; j < Accessory[indexW].baseProperties.Length; j++)
                {
                    if (Accessory[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Accessory[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Accessory[indexW].baseProperties[j].Value[curStar].Value[1] - Accessory[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Critical Damage +" + curValue + "%";
                        return result;
                    }
                }
                break;
            case 2:
                for (int j = 0; j < Accessory[indexW].baseProperties.Length; j++)
                {
                    if (Accessory[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Accessory[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Accessory[indexW].baseProperties[j].Value[curStar].Value[1] - Accessory[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Ids 2 and 3 share the Health wording. Id 2 feeds heallingPerSecond and
                        // id 3 feeds heallingConstantKilled.
                        result = "Health +" + curValue + " Per Second";
                        return result;
                    }
                }
                break;
            case 3:
                for (int j = 0; j < Accessory[indexW].baseProperties.Length; j++)
                {
                    if (Accessory[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Accessory[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Accessory[indexW].baseProperties[j].Value[curStar].Value[1] - Accessory[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Health +" + curValue + " Per Kill";
                        return result;
                    }
                }
                break;
            case 4:
                for (int j = 0; j < Accessory[indexW].baseProperties.Length; j++)
                {
                    if (Accessory[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Accessory[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Accessory[indexW].baseProperties[j].Value[curStar].Value[1] - Accessory[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Drop Double Coin Chance +" + curValue + "%";
                        return result;
                    }
                }
                break;
            case 5:
                for (int j = 0; j < Accessory[indexW].baseProperties.Length; j++)
                {
                    if (Accessory[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Accessory[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Accessory[indexW].baseProperties[j].Value[curStar].Value[1] - Accessory[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Item Drop Chance +" + curValue + "%";
                        return result;
                    }
                }
                break;
            case 6:
                for (int j = 0; j < Accessory[indexW].baseProperties.Length; j++)
                {
                    if (Accessory[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Accessory[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Accessory[indexW].baseProperties[j].Value[curStar].Value[1] - Accessory[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Coin Bonus +" + curValue + "%";
                        return result;
                    }
                }
                break;
            case 7:
                for (int j = 0; j < Accessory[indexW].baseProperties.Length; j++)
                {
                    if (Accessory[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Accessory[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Accessory[indexW].baseProperties[j].Value[curStar].Value[1] - Accessory[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        // Id 7 is added into stunChance.
                        result = "Stun Chance +"+curValue+"%";
                        return result;
                    }
                }
                break;
            case 8:
                for (int j = 0; j < Accessory[indexW].baseProperties.Length; j++)
                {
                    if (Accessory[indexW].baseProperties[j].Id == idPro)
                    {
                        curValue = Accessory[indexW].baseProperties[j].Value[curStar].Value[0] + value * (Accessory[indexW].baseProperties[j].Value[curStar].Value[1] - Accessory[indexW].baseProperties[j].Value[curStar].Value[0]);
                        curValue = (float)Math.Round(curValue, 2);
                        result = "Lucky "+ curValue + "%";
                        return result;
                    }
                }
                break;

        }
        return result;
    }

    /// <summary>
    /// Builds a weapon id string from the current UTC milliseconds since StartOfEpoch. The first
    /// call, with m at its default 0, tries the timestamp itself. If a stored weapon id already
    /// contains that text, the method calls itself with m set to the timestamp, and each later call
    /// adds 1 and checks again. Ids made in one millisecond therefore come out as t, t+1, t+2 and
    /// so on. Only the weapon list is checked.
    /// </summary>
    private string GetIdWeapon(double m = 0)
    {
        // m equal to 0 marks the first call. Any other value means a candidate has already been
        // rejected and the next number should be tried.
        if (m == 0)
        {
            double id = (DateTime.UtcNow - StartOfEpoch).TotalMilliseconds;
            m = id;
            for (int i = 0; i < listWeapon.listInventory.Count; i++)
            {
                // Contains is a substring test, so a stored id that includes the candidate's text,
                // not only an equal one, counts as taken and moves on to the next number.
                if (listWeapon.listInventory[i].id.Contains(id.ToString()))
                {
                    // Passing the timestamp as m sends the next call into the increment branch,
                    // because m is no longer 0 there.
                    return GetIdWeapon(m);
                }
            }
            return id.ToString();
        }
        else
        {
            // Each retry moves up by exactly one. For example, if 5000 and 5001 are taken, 5002 is
            // returned after two extra calls.
            m++;
            for (int j = 0; j < listWeapon.listInventory.Count; j++)
            {
                if (listWeapon.listInventory[j].id.Contains(m.ToString()))
                {
                    return GetIdWeapon(m);
                }
            }
            // Returned only when no stored weapon id contains this candidate's text, which also
            // rules out an exact repeat.
            return m.ToString();
        }
    }
    /// <summary>
    /// Same scheme as GetIdWeapon, checked only against the armor list.
    /// </summary>
    private string GetIdArmor(double m=0)
    {
        if (m == 0)
        {
            double id = (DateTime.UtcNow - StartOfEpoch).TotalMilliseconds;
            m = id;
            for (int i = 0; i < listArmor.listInventory.Count; i++)
            {
                if (listArmor.listInventory[i].id.Contains(id.ToString()))
                {
                    return GetIdArmor(m);
                }
            }
            return id.ToString();
        }
        else
        {
            m++;
            for (int j = 0; j < listArmor.listInventory.Count; j++)
            {
                if (listArmor.listInventory[j].id.Contains(m.ToString()))
                {
                    return GetIdArmor(m);
                }
            }
            return m.ToString();
        }    
    }
    /// <summary>
    /// Same scheme as GetIdWeapon, checked only against the ring list.
    /// </summary>
    private string GetIdRing(double m=0)
    {
        if (m == 0)
        {
            double id = (DateTime.UtcNow - StartOfEpoch).TotalMilliseconds;
            m = id;
            for (int i = 0; i < listRing.listInventory.Count; i++)
            {
                if (listRing.listInventory[i].id.Contains(id.ToString()))
                {
                    return GetIdRing(m);
                }
            }
            return id.ToString();
        }
        else
        {
            m++;

            for (int i = 0; i < listRing.listInventory.Count; i++)
            {
                if (listRing.listInventory[i].id.Contains(m.ToString()))
                {
                    return GetIdRing(m);
                }
            }
            return m.ToString();
        }
    }
    /// <summary>
    /// Same scheme as GetIdWeapon, checked only against the accessory list.
    /// </summary>
    private string GetIdAccessory(double m=0)
    {
        if (m == 0)
        {
            double id = (DateTime.UtcNow - StartOfEpoch).TotalMilliseconds;
            m = id;
            for (int i = 0; i < listAccessory.listInventory.Count; i++)
            {
                if (listAccessory.listInventory[i].id.Contains(id.ToString()))
                {
                    return GetIdAccessory(m);
                }
            }
            return id.ToString();
        }
        else
        {
            m++;
            for (int i = 0; i < listAccessory.listInventory.Count; i++)
            {
                if (listAccessory.listInventory[i].id.Contains(m.ToString()))
                {
                    return GetIdAccessory(m);
                }
            }
            return m.ToString();
        }
    }

    /// <summary>
    /// Marks the item with this id and type as not equipped and saves its list. With checkSlot
    /// true, the default, it first refuses, returning false with no change, when the unequipped
    /// count has already reached the slot limit, because unequipping adds one more. With checkSlot
    /// false the limit is skipped. Once past that check it returns true, even if no item matched.
    /// </summary>
    public bool RemoveInv(string id, int type,bool checkSlot = true)
    {
        if(checkSlot && !CheckCountSlot())
        {
            return false;
        }    
        switch (type)
        {
            case 0:
                for (int i = 0; i < listWeapon.listInventory.Count; i++)
                {
                    if (id == listWeapon.listInventory[i].id)
                    {
                        // Only the flag changes; the item stays in its list, so GetSlot and
                        // CheckCountSlot now count it.
                        listWeapon.listInventory[i].isUse = false;
                        SetDataWeapon();
                        break;
                    }
                }
                break;
            case 1:
                for (int i = 0; i < listArmor.listInventory.Count; i++)
                {
                    if (id == listArmor.listInventory[i].id)
                    {
                        listArmor.listInventory[i].isUse = false;
                        SetDataArmor();
                        break;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < listRing.listInventory.Count; i++)
                {
                    if (id == listRing.listInventory[i].id)
                    {
                        listRing.listInventory[i].isUse = false;
                        SetDataRing();
                        break;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < listAccessory.listInventory.Count; i++)
                {
                    if (id == listAccessory.listInventory[i].id)
                    {
                        listAccessory.listInventory[i].isUse = false;
                        SetDataAccessory();
                        break;
                    }
                }
                break;
        }
        return true;
    }
    /// <summary>
    /// Sets isUse on the matching item and saves. There is no slot check, because equipping lowers
    /// the unequipped count that the slot limit measures. Only this item's flag changes; other
    /// items of the same type keep theirs.
    /// </summary>
    public void EquidInv(string id, int type)
    {
        switch (type)
        {
            case 0:
                for (int i = 0; i < listWeapon.listInventory.Count; i++)
                {
                    if (id == listWeapon.listInventory[i].id)
                    {
                        listWeapon.listInventory[i].isUse = true;
                        SetDataWeapon();
                        break;
                    }
                }
                break;
            case 1:
                for (int i = 0; i < listArmor.listInventory.Count; i++)
                {
                    if (id == listArmor.listInventory[i].id)
                    {
                        listArmor.listInventory[i].isUse = true;
                        SetDataArmor();
                        break;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < listRing.listInventory.Count; i++)
                {
                    if (id == listRing.listInventory[i].id)
                    {
                        listRing.listInventory[i].isUse = true;
                        SetDataRing();
                        break;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < listAccessory.listInventory.Count; i++)
                {
                    if (id == listAccessory.listInventory[i].id)
                    {
                        listAccessory.listInventory[i].isUse = true;
                        SetDataAccessory();
                        break;
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Sums the bonuses of up to four equipped items into a new ValueInventory, adding onto
    /// whatever a new one starts with. A null argument skips that slot. Each item adds its base
    /// stat, interpolated from the template's baseValue row at curStar using its own baseValue
    /// fraction, and then each rolled property, interpolated the same way from the template
    /// property with the same id. The sums are not rounded.
    /// </summary>
    public ValueInventory GetValueInventory(BaseInventory wp, BaseInventory armor, BaseInventory ring, BaseInventory access)
    {
        ValueInventory result = new ValueInventory();
        if (wp != null)
        {
            // The weapon's base stat goes to increaseDamageConstant. For example, a row of 50 and
            // 80 with baseValue 0.5 adds 50 + 0.5 × 30 = 65.
            result.increaseDamageConstant += Weapon[wp.indexInventory].baseValue[wp.curStar].Value[0] + wp.baseValue * (Weapon[wp.indexInventory].baseValue[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseValue[wp.curStar].Value[0]);
            for (int i = 0; i < wp.ArrayProperties.Length; i++)
            {
                float curValue = 0;
                // Weapon property ids map to fields: 0 critChance, 1 critDamageConstant, 2
                // increaseDamagePer, 3 increaseDamageConstant (stacking with the base stat), 4
                // heallingConstant, 5 onehit, 6 heallingPerDamage, 7 ArmorPen. An id with no case
                // adds nothing.
                switch (wp.ArrayProperties[i].Id)
                {
                    case 0:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            // Finds the template property by id, as the text methods do. The first
                            // match is used, and an id the template lacks adds nothing.
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                // The bonus uses the item's current curStar row. Upgrading the
                                // item changes this contribution without re-rolling the stored
                                // fraction.
                                result.critChance += curValue;
                                break;
                            }
                        }
                        break;
                    case 1:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                result.critDamageConstant += curValue;
                                break;
                            }
                        }
                        break;
                    case 2:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                result.increaseDamagePer += curValue;
                                break;
                            }
                        }
                        break;
                    case 3:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                result.increaseDamageConstant += curValue;
                                break;
                            }
                        }
                        break;
                    case 4:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                result.heallingConstant += curValue;
                                break;
                            }
                        }
                        break;
                    case 5:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                result.onehit += curValue;
                                break;
                            }
                        }
                        break;
                    case 6:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                result.heallingPerDamage += curValue;
                                break;
                            }
                        }
                        break;
                    case 7:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                result.ArmorPen += curValue;
                                break;
                            }
                        }
                        break;

                }
            }
        }
        if (armor != null)
        {
            // The armor's base stat goes to armorConstant. Property ids map as 0 armorConstant, 1
            // HpConstant, 2 armorPerLv, 3 hpPerLv, 4 reflectDamage, 5 notHitAnim, 6
            // decreaseElementDamage.
            result.armorConstant += Armor[armor.indexInventory].baseValue[armor.curStar].Value[0] + armor.baseValue * (Armor[armor.indexInventory].baseValue[armor.curStar].Value[1] - Armor[armor.indexInventory].baseValue[armor.curStar].Value[0]);
            for (int i = 0; i < armor.ArrayProperties.Length; i++)
            {
                float curValue = 0;
                switch (armor.ArrayProperties[i].Id)
                {
                    case 0:
                        for (int j = 0; j < Armor[armor.indexInventory].baseProperties.Length; j++)
                        {
                            if (Armor[armor.indexInventory].baseProperties[j].Id == armor.ArrayProperties[i].Id)
                            {
                                curValue = Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0] + armor.ArrayProperties[i].Value * (Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[1] - Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0]);
                                result.armorConstant += curValue;
                                break;
                            }
                        }
                        break;
                    case 1:
                        for (int j = 0; j < Armor[armor.indexInventory].baseProperties.Length; j++)
                        {
                            if (Armor[armor.indexInventory].baseProperties[j].Id == armor.ArrayProperties[i].Id)
                            {
                                curValue = Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0] + armor.ArrayProperties[i].Value * (Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[1] - Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0]);
                                result.HpConstant += curValue;
                                break;
                            }
                        }
                        break;
                    case 2:
                        for (int j = 0; j < Armor[armor.indexInventory].baseProperties.Length; j++)
                        {
                            if (Armor[armor.indexInventory].baseProperties[j].Id == armor.ArrayProperties[i].Id)
                            {
                                curValue = Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0] + armor.ArrayProperties[i].Value * (Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[1] - Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0]);
                                result.armorPerLv += curValue;
                                break;
                            }
                        }
                        break;
                    case 3:
                        for (int j = 0; j < Armor[armor.indexInventory].baseProperties.Length; j++)
                        {
                            if (Armor[armor.indexInventory].baseProperties[j].Id == armor.ArrayProperties[i].Id)
                            {
                                curValue = Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0] + armor.ArrayProperties[i].Value * (Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[1] - Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0]);
                                result.hpPerLv += curValue;
                                break;
                            }
                        }
                        break;
                    case 4:
                        for (int j = 0; j < Armor[armor.indexInventory].baseProperties.Length; j++)
                        {
                            if (Armor[armor.indexInventory].baseProperties[j].Id == armor.ArrayProperties[i].Id)
                            {
                                curValue = Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0] + armor.ArrayProperties[i].Value * (Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[1] - Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0]);
                                result.reflectDamage += curValue;
                                break;
                            }
                        }
                        break;
                    case 5:
                        for (int j = 0; j < Armor[armor.indexInventory].baseProperties.Length; j++)
                        {
                            if (Armor[armor.indexInventory].baseProperties[j].Id == armor.ArrayProperties[i].Id)
                            {
                                curValue = Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0] + armor.ArrayProperties[i].Value * (Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[1] - Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0]);
                                // The interpolated number is added into notHitAnim, even though
                                // the text for this id shows no number. A template range of 1 and
                                // 1 would add exactly 1.
                                result.notHitAnim += curValue;
                                break;
                            }
                        }
                        break;
                    case 6:
                        for (int j = 0; j < Armor[armor.indexInventory].baseProperties.Length; j++)
                        {
                            if (Armor[armor.indexInventory].baseProperties[j].Id == armor.ArrayProperties[i].Id)
                            {
                                curValue = Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0] + armor.ArrayProperties[i].Value * (Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[1] - Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0]);
                                result.decreaseElementDamage += curValue;
                                break;
                            }
                        }
                        break;

                }
            }
        }
        if (ring != null)
        {
            // The ring's base stat goes to critChance, which weapon id 0 also adds to. Property
            // ids map as 0 hpPer, 1 cooldown, 2 increaseGold, 3 luckyitem, 4 evadePer, 5
            // goldbonus, 6 lucky, 7 ArmorPen.
            result.critChance += Ring[ring.indexInventory].baseValue[ring.curStar].Value[0] + ring.baseValue * (Ring[ring.indexInventory].baseValue[ring.curStar].Value[1] - Ring[ring.indexInventory].baseValue[ring.curStar].Value[0]);
            for (int i = 0; i < ring.ArrayProperties.Length; i++)
            {
                float curValue = 0;
                switch (ring.ArrayProperties[i].Id)
                {
                    case 0:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                result.hpPer += curValue;
                                break;
                            }
                        }
                        break;
                    case 1:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                result.cooldown += curValue;
                                break;
                            }
                        }
                        break;
                    case 2:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                result.increaseGold += curValue;
                                break;
                            }
                        }
                        break;
                    case 3:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                result.luckyitem += curValue;
                                break;
                            }
                        }
                        break;
                    case 4:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                result.evadePer += curValue;
                                break;
                            }
                        }
                        break;
                    case 5:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                result.goldbonus += curValue;
                                break;
                            }
                        }
                        break;
                    case 6:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                result.lucky += curValue;
                                break;
                            }
                        }
                        break;
                    case 7:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                result.ArmorPen += curValue;
                                break;
                            }
                        }
                        break;

                }
            }
        }
        if (access != null)
        {
            // The accessory's base stat goes to HpConstant, which armor id 1 also adds to.
            // Property ids map as 0 increaseSkillDamage, 1 critDamagePer, 2 heallingPerSecond, 3
            // heallingConstantKilled, 4 increaseGold, 5 luckyitem, 6 goldbonus, 7 stunChance, 8
            // lucky.
            result.HpConstant += Accessory[access.indexInventory].baseValue[access.curStar].Value[0] + access.baseValue * (Accessory[access.indexInventory].baseValue[access.curStar].Value[1] - Accessory[access.indexInventory].baseValue[access.curStar].Value[0]);
            for (int i = 0; i < access.ArrayProperties.Length; i++)
            {
                float curValue = 0;
                switch (access.ArrayProperties[i].Id)
                {
                    case 0:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                result.increaseSkillDamage += curValue;
                                break;
                            }
                        }
                        break;
                    case 1:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                result.critDamagePer += curValue;
                                break;
                            }
                        }
                        break;
                    case 2:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                result.heallingPerSecond += curValue;
                                break;
                            }
                        }
                        break;
                    case 3:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                result.heallingConstantKilled += curValue;
                                break;
                            }
                        }
                        break;
                    case 4:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                result.increaseGold += curValue;
                                break;
                            }
                        }
                        break;
                    case 5:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                result.luckyitem += curValue;
                                break;
                            }
                        }
                        break;
                    case 6:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                result.goldbonus += curValue;
                                break;
                            }
                        }
                        break;
                    case 7:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                result.stunChance += curValue;
                                break;
                            }
                        }
                        break;
                    case 8:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                result.lucky += curValue;
                                break;
                            }
                        }
                        break;

                }
            }
        }

        // Shared fields hold the total over all four items. For example, a weapon id 7 worth 5 and
        // a ring id 7 worth 3 leave ArmorPen 8 higher than it started.
        return result;
    }
    /// <summary>
    /// Gives the same result as the BaseInventory overload after finding each id in its own list.
    /// An id that matches nothing leaves that slot null, so it adds nothing. The summing below
    /// repeats the other overload case for case, so a change to a field mapping has to be made in
    /// both places for them to keep agreeing.
    /// </summary>
    public ValueInventory GetValueInventory(string _wp, string _armor, string _ring, string _access)
    {
        ValueInventory valueResult = new ValueInventory();
        BaseInventory wp = null;
        BaseInventory armor = null;
        BaseInventory ring = null;
        BaseInventory access = null;
        if (_wp != string.Empty || _wp != null)
        {
            for (int i = 0; i < listWeapon.listInventory.Count; i++)
            {
                // Exact string comparison, unlike the substring test used when ids are made. The
                // first match ends the scan.
                if (listWeapon.listInventory[i].id == _wp)
                {
                    wp = listWeapon.listInventory[i];
                    break;
                }
            }
        }
        if (_armor != string.Empty || _armor != null)
        {
            for (int i = 0; i < listArmor.listInventory.Count; i++)
            {
                if (listArmor.listInventory[i].id == _armor)
                {
                    armor = listArmor.listInventory[i];
                    break;
                }
            }
        }
        if (_ring != string.Empty || _ring != null)
        {
            for (int i = 0; i < listRing.listInventory.Count; i++)
            {
                if (listRing.listInventory[i].id == _ring)
                {
                    ring = listRing.listInventory[i];
                    break;
                }
            }
        }
        if (_access != string.Empty || _access != null)
        {
            for (int i = 0; i < listAccessory.listInventory.Count; i++)
            {
                if (listAccessory.listInventory[i].id == _access)
                {
                    access = listAccessory.listInventory[i];
                    break;
                }
            }
        }
        // From here the math matches the BaseInventory overload: the base stat goes to
        // increaseDamageConstant, then the properties are added by id.
        if (wp != null)
        {
            valueResult.increaseDamageConstant += Weapon[wp.indexInventory].baseValue[wp.curStar].Value[0] + wp.baseValue * (Weapon[wp.indexInventory].baseValue[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseValue[wp.curStar].Value[0]);
            for (int i = 0; i < wp.ArrayProperties.Length; i++)
            {
                float curValue = 0;
                switch (wp.ArrayProperties[i].Id)
                {
                    case 0:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                valueResult.critChance += curValue;
                                break;
                            }
                        }
                        break;
                    case 1:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                valueResult.critDamageConstant += curValue;
                                break;
                            }
                        }
                        break;
                    case 2:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                valueResult.increaseDamagePer += curValue;
                                break;
                            }
                        }
                        break;
                    case 3:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                valueResult.increaseDamageConstant += curValue;
                                break;
                            }
                        }
                        break;
                    case 4:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                valueResult.heallingConstant += curValue;
                                break;
                            }
                        }
                        break;
                    case 5:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                valueResult.onehit += curValue;
                                break;
                            }
                        }
                        break;
                    case 6:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                valueResult.heallingPerDamage += curValue;
                                break;
                            }
                        }
                        break;
                    case 7:
                        for (int j = 0; j < Weapon[wp.indexInventory].baseProperties.Length; j++)
                        {
                            if (Weapon[wp.indexInventory].baseProperties[j].Id == wp.ArrayProperties[i].Id)
                            {
                                curValue = Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0] + wp.ArrayProperties[i].Value * (Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[1] - Weapon[wp.indexInventory].baseProperties[j].Value[wp.curStar].Value[0]);
                                valueResult.ArmorPen += curValue;
                                break;
                            }
                        }
                        break;

                }
            }
        }
        if (armor != null)
        {
            // Armor: base stat to armorConstant, then ids 0..6 into the same fields as in the
            // other overload.
            valueResult.armorConstant += Armor[armor.indexInventory].baseValue[armor.curStar].Value[0] + armor.baseValue * (Armor[armor.indexInventory].baseValue[armor.curStar].Value[1] - Armor[armor.indexInventory].baseValue[armor.curStar].Value[0]);
            for (int i = 0; i < armor.ArrayProperties.Length; i++)
            {
                float curValue = 0;
                switch (armor.ArrayProperties[i].Id)
                {
                    case 0:
                        for (int j = 0; j < Armor[armor.indexInventory].baseProperties.Length; j++)
                        {
                            if (Armor[armor.indexInventory].baseProperties[j].Id == armor.ArrayProperties[i].Id)
                            {
                                curValue = Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0] + armor.ArrayProperties[i].Value * (Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[1] - Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0]);
                                valueResult.armorConstant += curValue;
                                break;
                            }
                        }
                        break;
                    case 1:
                        for (int j = 0; j < Armor[armor.indexInventory].baseProperties.Length; j++)
                        {
                            if (Armor[armor.indexInventory].baseProperties[j].Id == armor.ArrayProperties[i].Id)
                            {
                                curValue = Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0] + armor.ArrayProperties[i].Value * (Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[1] - Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0]);
                                valueResult.HpConstant += curValue;
                                break;
                            }
                        }
                        break;
                    case 2:
                        for (int j = 0; j < Armor[armor.indexInventory].baseProperties.Length; j++)
                        {
                            if (Armor[armor.indexInventory].baseProperties[j].Id == armor.ArrayProperties[i].Id)
                            {
                                curValue = Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0] + armor.ArrayProperties[i].Value * (Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[1] - Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0]);
                                valueResult.armorPerLv += curValue;
                                break;
                            }
                        }
                        break;
                    case 3:
                        for (int j = 0; j < Armor[armor.indexInventory].baseProperties.Length; j++)
                        {
                            if (Armor[armor.indexInventory].baseProperties[j].Id == armor.ArrayProperties[i].Id)
                            {
                                curValue = Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0] + armor.ArrayProperties[i].Value * (Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[1] - Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0]);
                                valueResult.hpPerLv += curValue;
                                break;
                            }
                        }
                        break;
                    case 4:
                        for (int j = 0; j < Armor[armor.indexInventory].baseProperties.Length; j++)
                        {
                            if (Armor[armor.indexInventory].baseProperties[j].Id == armor.ArrayProperties[i].Id)
                            {
                                curValue = Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0] + armor.ArrayProperties[i].Value * (Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[1] - Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0]);
                                valueResult.reflectDamage += curValue;
                                break;
                            }
                        }
                        break;
                    case 5:
                        for (int j = 0; j < Armor[armor.indexInventory].baseProperties.Length; j++)
                        {
                            if (Armor[armor.indexInventory].baseProperties[j].Id == armor.ArrayProperties[i].Id)
                            {
                                curValue = Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0] + armor.ArrayProperties[i].Value * (Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[1] - Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0]);
                                valueResult.notHitAnim += curValue;
                                break;
                            }
                        }
                        break;
                    case 6:
                        for (int j = 0; j < Armor[armor.indexInventory].baseProperties.Length; j++)
                        {
                            if (Armor[armor.indexInventory].baseProperties[j].Id == armor.ArrayProperties[i].Id)
                            {
                                curValue = Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0] + armor.ArrayProperties[i].Value * (Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[1] - Armor[armor.indexInventory].baseProperties[j].Value[armor.curStar].Value[0]);
                                valueResult.decreaseElementDamage += curValue;
                                break;
                            }
                        }
                        break;

                }
            }
        }
        if (ring != null)
        {
            // Ring: base stat to critChance, then ids 0..7 into the same fields as in the other
            // overload.
            valueResult.critChance += Ring[ring.indexInventory].baseValue[ring.curStar].Value[0] + ring.baseValue * (Ring[ring.indexInventory].baseValue[ring.curStar].Value[1] - Ring[ring.indexInventory].baseValue[ring.curStar].Value[0]);
            for (int i = 0; i < ring.ArrayProperties.Length; i++)
            {
                float curValue = 0;
                switch (ring.ArrayProperties[i].Id)
                {
                    case 0:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                valueResult.hpPer += curValue;
                                break;
                            }
                        }
                        break;
                    case 1:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                valueResult.cooldown += curValue;
                                break;
                            }
                        }
                        break;
                    case 2:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                valueResult.increaseGold += curValue;
                                break;
                            }
                        }
                        break;
                    case 3:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                valueResult.luckyitem += curValue;
                                break;
                            }
                        }
                        break;
                    case 4:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                valueResult.evadePer += curValue;
                                break;
                            }
                        }
                        break;
                    case 5:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                valueResult.goldbonus += curValue;
                                break;
                            }
                        }
                        break;
                    case 6:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                valueResult.lucky += curValue;
                                break;
                            }
                        }
                        break;
                    case 7:
                        for (int j = 0; j < Ring[ring.indexInventory].baseProperties.Length; j++)
                        {
                            if (Ring[ring.indexInventory].baseProperties[j].Id == ring.ArrayProperties[i].Id)
                            {
                                curValue = Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0] + ring.ArrayProperties[i].Value * (Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[1] - Ring[ring.indexInventory].baseProperties[j].Value[ring.curStar].Value[0]);
                                valueResult.ArmorPen += curValue;
                                break;
                            }
                        }
                        break;

                }
            }
        }
        if (access != null)
        {
            // Accessory: base stat to HpConstant, then ids 0..8 into the same fields as in the
            // other overload.
            valueResult.HpConstant += Accessory[access.indexInventory].baseValue[access.curStar].Value[0] + access.baseValue * (Accessory[access.indexInventory].baseValue[access.curStar].Value[1] - Accessory[access.indexInventory].baseValue[access.curStar].Value[0]);
            for (int i = 0; i < access.ArrayProperties.Length; i++)
            {
                float curValue = 0;
                switch (access.ArrayProperties[i].Id)
                {
                    case 0:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                valueResult.increaseSkillDamage += curValue;
                                break;
                            }
                        }
                        break;
                    case 1:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                valueResult.critDamagePer += curValue;
                                break;
                            }
                        }
                        break;
                    case 2:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                valueResult.heallingPerSecond += curValue;
                                break;
                            }
                        }
                        break;
                    case 3:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                valueResult.heallingConstantKilled += curValue;
                                break;
                            }
                        }
                        break;
                    case 4:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                valueResult.increaseGold += curValue;
                                break;
                            }
                        }
                        break;
                    case 5:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                valueResult.luckyitem += curValue;
                                break;
                            }
                        }
                        break;
                    case 6:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                valueResult.goldbonus += curValue;
                                break;
                            }
                        }
                        break;
                    case 7:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                valueResult.stunChance += curValue;
                                break;
                            }
                        }
                        break;
                    case 8:
                        for (int j = 0; j < Accessory[access.indexInventory].baseProperties.Length; j++)
                        {
                            if (Accessory[access.indexInventory].baseProperties[j].Id == access.ArrayProperties[i].Id)
                            {
                                curValue = Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0] + access.ArrayProperties[i].Value * (Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[1] - Accessory[access.indexInventory].baseProperties[j].Value[access.curStar].Value[0]);
                                valueResult.lucky += curValue;
                                break;
                            }
                        }
                        break;

                }
            }
        }

        return valueResult;
    }

    /// <summary>
    /// Returns the template index of the weapon with this id. A missing id also returns 0, the same
    /// as a weapon made from Weapon[0], so the result alone cannot tell the two apart.
    /// </summary>
    public int getIndexWepon (string id)
    {
        for(int i = 0; i < listWeapon.listInventory.Count; i++)
        {
            if (listWeapon.listInventory[i].id == id)
            {
                return listWeapon.listInventory[i].indexInventory;
            }
        }
        return 0;
    }
    /// <summary>
    /// Sets isLock to the given value on the matching item of the given type and saves that list.
    /// An unknown type or id changes nothing and saves nothing.
    /// </summary>
    public void ChangeLockInv(string id, int type, bool islock)
    {
        switch (type)
        {
            case 0:
                for (int i = 0; i < listWeapon.listInventory.Count; i++)
                {
                    if (id == listWeapon.listInventory[i].id)
                    {
                        listWeapon.listInventory[i].isLock = islock;
                        SetDataWeapon();
                        break;
                    }
                }
                break;
            case 1:
                for (int i = 0; i < listArmor.listInventory.Count; i++)
                {
                    if (id == listArmor.listInventory[i].id)
                    {
                        listArmor.listInventory[i].isLock = islock;
                        SetDataArmor();
                        break;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < listRing.listInventory.Count; i++)
                {
                    if (id == listRing.listInventory[i].id)
                    {
                        listRing.listInventory[i].isLock = islock;
                        SetDataRing();
                        break;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < listAccessory.listInventory.Count; i++)
                {
                    if (id == listAccessory.listInventory[i].id)
                    {
                        listAccessory.listInventory[i].isLock = islock;
                        SetDataAccessory();
                        break;
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Counts the items whose isUse is false across all four lists; equipped items do not take up
    /// inventory slots. CheckCountSlot computes the same count again by itself.
    /// </summary>
    public int GetSlot()
    {
        int unequipped = 0;
        for (int i = 0; i < listWeapon.listInventory.Count; i++)
        {
            if (!listWeapon.listInventory[i].isUse)
            {
                unequipped++;
            }
        }
        for (int i = 0; i < listArmor.listInventory.Count; i++)
        {
            if (!listArmor.listInventory[i].isUse)
            {
                unequipped++;
            }
        }
        for (int i = 0; i < listRing.listInventory.Count; i++)
        {
            if (!listRing.listInventory[i].isUse)
            {
                unequipped++;
            }
        }
        for (int i = 0; i < listAccessory.listInventory.Count; i++)
        {
            if (!listAccessory.listInventory[i].isUse)
            {
                unequipped++;
            }
        }
        return unequipped;
    }
    /// <summary>
    /// True while there is room for one more unequipped item. The unequipped count across all four
    /// lists is compared with the PlayerPrefs int slotinventory, which falls back to 51 when the
    /// key is not set. With that fallback, 50 unequipped gives true and 51 gives false.
    /// </summary>
    public bool CheckCountSlot()
    {
        int unequipped = 0;
        for (int i = 0; i < listWeapon.listInventory.Count; i++)
        {
            if (!listWeapon.listInventory[i].isUse)
            {
                unequipped++;
            }
        }
        for (int i = 0; i < listArmor.listInventory.Count; i++)
        {
            if (!listArmor.listInventory[i].isUse)
            {
                unequipped++;
            }
        }
        for (int i = 0; i < listRing.listInventory.Count; i++)
        {
            if (!listRing.listInventory[i].isUse)
            {
                unequipped++;
            }
        }
        for (int i = 0; i < listAccessory.listInventory.Count; i++)
        {
            if (!listAccessory.listInventory[i].isUse)
            {
                unequipped++;
            }
        }
        // Read on every call, so a new slotinventory value takes effect on the next check without
        // any reload.
        if (unequipped >= PlayerPrefs.GetInt("slotinventory", 51))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Removes the first item with this id from the type's list, equipped or not, and saves that
    /// list even when nothing matched. An unknown type neither removes nor saves.
    /// </summary>
    public void DeleteInventory(string id, int type)
    {
        switch (type)
        {
            case 0:
                for (int i = 0; i < listWeapon.listInventory.Count; i++)
                {
                    if (listWeapon.listInventory[i].id == id)
                    {
                        // break right after RemoveAt stops the loop before it runs on over indexes
                        // that the removal has shifted.
                        listWeapon.listInventory.RemoveAt(i);
                        break;
                    }
                }
                SetDataWeapon();
                break;

            case 1:
                for (int i = 0; i < listArmor.listInventory.Count; i++)
                {
                    if (listArmor.listInventory[i].id == id)
                    {
                        listArmor.listInventory.RemoveAt(i);
                        break;
                    }
                }
                SetDataArmor();
                break;

            case 2:
                for (int i = 0; i < listRing.listInventory.Count; i++)
                {
                    if (listRing.listInventory[i].id == id)
                    {
                        listRing.listInventory.RemoveAt(i);
                        break;
                    }
                }
                SetDataRing();
                break;

            case 3:
                for (int i = 0; i < listAccessory.listInventory.Count; i++)
                {
                    if (listAccessory.listInventory[i].id == id)
                    {
                        listAccessory.listInventory.RemoveAt(i);
                        break;
                    }
                }
                SetDataAccessory();
                break;
        }
    }

    /// <summary>
    /// Returns the stored object itself, not a copy. Edits made through the result change the
    /// in-memory list at once but reach PlayerPrefs only when a SetData method next runs. Returns
    /// null for an unknown id or a type outside 0..3.
    /// </summary>
    public BaseInventory GetBaseInven(string id, int type)
    {
        switch (type)
        {
            case 0:
                for (int i = 0; i < listWeapon.listInventory.Count; i++)
                {
                    if (listWeapon.listInventory[i].id == id)
                    {
                        return listWeapon.listInventory[i];

                    }
                }
                return null;


            case 1:
                for (int i = 0; i < listArmor.listInventory.Count; i++)
                {
                    if (listArmor.listInventory[i].id == id)
                    {
                        return listArmor.listInventory[i];
                    }
                }
                return null;

            case 2:
                for (int i = 0; i < listRing.listInventory.Count; i++)
                {
                    if (listRing.listInventory[i].id == id)
                    {
                        return listRing.listInventory[i];
                    }
                }
                return null;

            case 3:
                for (int i = 0; i < listAccessory.listInventory.Count; i++)
                {
                    if (listAccessory.listInventory[i].id == id)
                    {
                        return listAccessory.listInventory[i];
                    }
                }
                return null;
            default:
                return null;
        }
    }
}
