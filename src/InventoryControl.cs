/*
 * Fills a fixed pool of grid cells with inventory entries from InventoryDatabase.Instance and
 * sizes the scroll area to fit them. Init must run first: it creates one cell per slot stored in
 * PlayerPrefs, then draws the combined tab. Show(int) lists one category, or for tab 4 and any
 * other index all four, with weapons of the current character's element first. ShowOld redraws the
 * tab Show last drew, and the base-item overload lists only matching upgrade candidates. Each
 * listing packs items into the front cells, resets the rest, sizes content and rectGrid in rows of
 * five and moves the selected marker onto a tab button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// None of the public references are set in code; Init and every Show variant use them as they
/// stand, so each must be assigned before Init runs.
/// </summary>
public class InventoryControl : MonoBehaviour
{
    /// <summary>
    /// The reusable cells, created once in Init. Each listing writes to them by position through
    /// filledCells, so the number of unequipped items placed can't exceed the count created there
    /// without the list indexer throwing ArgumentOutOfRangeException.
    /// </summary>
    public List<itemInventory> listItemInventory;
    /// <summary>
    /// Prefab copied once per cell; it needs an itemInventory component, since Init stores the
    /// GetComponent result for every copy.
    /// </summary>
    public GameObject item;
    public Transform grid;

    /// <summary>
    /// Tab buttons the selected marker is parented to. Show(int) and ShowOld use elements 0 to 4,
    /// so at least five are needed; the upgrade view always uses element 0.
    /// </summary>
    public Transform[] listBt;
    /// <summary>
    /// Highlight moved under the active tab button at the end of every listing.
    /// </summary>
    public Transform selected;
    /// <summary>
    /// Given the same vertical size as rectGrid on every listing.
    /// </summary>
    public RectTransform content;
    public RectTransform rectGrid;
    public InfoInventory mainInfoInventory;
    /// <summary>
    /// Shows used count and capacity; refreshed by Init, Show(int) and ShowOld, but not by the
    /// upgrade view.
    /// </summary>
    public Text txtSlot;
    /// <summary>
    /// Cell count and capacity, read once in Init and written nowhere else here. Tab 4 and the
    /// default case size the grid from it rather than from item counts.
    /// </summary>
    int countSlot;
    /// <summary>
    /// Last index passed to Show(int); ShowOld reuses it. Its default of 0 only matters if ShowOld
    /// runs before any Show(int) call, since Init ends with Show(4).
    /// </summary>
    private int oldindex;
    /// <summary>
    /// Must run before any Show variant, because until then listItemInventory is null and every
    /// listing indexes it.
    /// </summary>
    public void Init()
    {
        listItemInventory = new List<itemInventory>();
        // The default of 51 applies when the key has never been saved. A stored 0 creates no
        // cells, so any listing that places an item then indexes past the empty list.
        countSlot = PlayerPrefs.GetInt("slotinventory", 51);
        // Text is GetSlot's value, a slash, then the capacity read again from PlayerPrefs, e.g.
        // "12/51" when GetSlot returns 12 and the key is unset.
        txtSlot.text = InventoryDatabase.Instance.GetSlot() + "/" + PlayerPrefs.GetInt("slotinventory",51);

        for (int i = 0; i < countSlot; i++)
        {
           
            // Instantiate with a parent appends each copy as the last child of grid, so list order
            // matches the on-screen order of the cells and index 0 is the first cell.
            listItemInventory.Add(Instantiate(item, grid).GetComponent<itemInventory>());
        }

        // Draws the combined tab at once, which also sets oldindex to 4.
        Show(4);
    }
    /// <summary>
    /// Tab-button entry point: redraws only while SelectChar.Instance.statsChar's object is active,
    /// so presses while it is hidden change nothing, not even oldindex.
    /// </summary>
    public void ShhowBt(int index=4)
    {
        // activeInHierarchy is also false when any parent is inactive, not only when this object
        // is.
        if (SelectChar.Instance.statsChar.gameObject.activeInHierarchy)
        {
            Show(index);

        }
    }
    /// <summary>
    /// Index 0 to 3 picks one list in the order weapon, armor, ring, accessory; 4 and every other
    /// value, negatives included, draw the combined view.
    /// </summary>
    public void Show(int index=4)
    {
        int matchingWeapons = 0;
        int gridHeight = 0;
        int filledCells = 0;
        // Stored before drawing so ShowOld can repeat this tab after the upgrade overload has
        // reused the cells.
        oldindex = index;
        // Reads the capacity from PlayerPrefs again rather than using countSlot, so a value saved
        // after Init shows here while the cell count stays as Init made it.
        txtSlot.text = InventoryDatabase.Instance.GetSlot() + "/" + PlayerPrefs.GetInt("slotinventory", 51);

        switch (index)
        {

            case 0:
                filledCells = 0;
                // Rows are the count divided by five, rounded up: the int cast truncates and the
                // modulo adds a row for any remainder. With 12 weapons: 2 + 1 = 3 rows, 3 * 170 +
                // 10 = 520; zero items give 10. The count includes equipped weapons, which get no
                // cell.
                gridHeight = ((int)(InventoryDatabase.Instance.listWeapon.listInventory.Count / 5.0f) + (InventoryDatabase.Instance.listWeapon.listInventory.Count % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                // Both rects are resized before any cell is filled.
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                // Sorts the database's own list in place with the element type's default ordering,
                // so every other reader of listWeapon sees the new order too; cells follow this
                // sorted order.
                InventoryDatabase.Instance.listWeapon.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
                {
                    // Skips equipped items. The cells pack from the front, and filledCells counts
                    // how many are filled.
                    if (!InventoryDatabase.Instance.listWeapon.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listWeapon.listInventory[i]);
                        filledCells++;
                    }
                   
                }
                // Every cell from filledCells on gets Init(null), so each call writes all cells,
                // including ones an earlier, longer listing filled.
                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[0];
                // Assigning Transform.parent keeps the world position, so the local position is
                // zeroed to put the marker on the button's pivot.
                selected.localPosition = Vector2.zero;

                break;
            // Armor tab: the weapon tab's steps over listArmor, with the marker on listBt[1].
            case 1:
                filledCells = 0;
                // e.g. 5 armor entries give 1 + 0 = 1 row, 180.
                gridHeight = ((int)(InventoryDatabase.Instance.listArmor.listInventory.Count / 5.0f) + (InventoryDatabase.Instance.listArmor.listInventory.Count % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                InventoryDatabase.Instance.listArmor.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listArmor.listInventory.Count; i++)
                {
                    if (!InventoryDatabase.Instance.listArmor.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listArmor.listInventory[i]);
                        filledCells++;
                    }

                  
                }
                // Resets the cells armor didn't use, which an earlier listing may have filled.
                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[1];
                selected.localPosition = Vector2.zero;

                break;
            // Ring tab, marker on listBt[2].
            case 2:
                filledCells = 0;
                // e.g. 6 rings give 1 + 1 = 2 rows, 350.
                gridHeight = ((int)(InventoryDatabase.Instance.listRing.listInventory.Count / 5.0f) + (InventoryDatabase.Instance.listRing.listInventory.Count % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                InventoryDatabase.Instance.listRing.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listRing.listInventory.Count; i++)
                {
                    if (!InventoryDatabase.Instance.listRing.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listRing.listInventory[i]);
                        filledCells++;
                    }

                   
                }
                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[2];
                selected.localPosition = Vector2.zero;

                break;
            // Accessory tab, marker on listBt[3].
            case 3:
                filledCells = 0;
                // With no accessories this gives 0 rows and a height of 10, while the trailing
                // loop still resets every cell.
                gridHeight = ((int)(InventoryDatabase.Instance.listAccessory.listInventory.Count / 5.0f) + (InventoryDatabase.Instance.listAccessory.listInventory.Count % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                InventoryDatabase.Instance.listAccessory.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listAccessory.listInventory.Count; i++)
                {
                    if (!InventoryDatabase.Instance.listAccessory.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listAccessory.listInventory[i]);
                        filledCells++;
                    }

                }
                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[3];
                selected.localPosition = Vector2.zero;

                break;
            // Combined tab: unlike tabs 0 to 3, all four lists are placed one after another into
            // the same cells, so their unequipped total must fit in countSlot cells.
            case 4:
                matchingWeapons = 0;
                filledCells = 0;
                // Height comes from capacity, not from what is held: 51 slots give 10 + 1 = 11
                // rows, 11 * 170 + 10 = 1880.
                gridHeight = ((int)(countSlot / 5.0f) + (countSlot % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                // All four lists are sorted before any filling, so the weapon split below sees the
                // sorted order.
                InventoryDatabase.Instance.listWeapon.listInventory.Sort();
                InventoryDatabase.Instance.listArmor.listInventory.Sort();
                InventoryDatabase.Instance.listRing.listInventory.Sort();
                InventoryDatabase.Instance.listAccessory.listInventory.Sort();
                // Shows weapons for the current character's element first. The loop stops at the
                // first mismatch, so this assumes the sort has placed all matching weapons at the
                // front. matchingWeapons counts the matching weapons, whether equipped or not.
                for (int i = 0; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
                {

                    // indexInventory indexes the InventoryDatabase.Instance.Weapon table, so it
                    // must be in range there; that entry's CharacterItem is compared with the
                    // player's ElementCharacter.
                    if (InventoryDatabase.Instance.Weapon[InventoryDatabase.Instance.listWeapon.listInventory[i].indexInventory].CharacterItem == SelectChar.Instance.player.ElementCharacter)
                    {
                        if (!InventoryDatabase.Instance.listWeapon.listInventory[i].isUse)
                        {
                            listItemInventory[filledCells].Init(InventoryDatabase.Instance.listWeapon.listInventory[i]);
                            filledCells++;
                        }
                        // Counted outside the isUse check, so matchingWeapons ends equal to the
                        // list position of the first non-matching weapon, or the list count, which
                        // is where the last weapon pass resumes.
                        matchingWeapons++;
                    }
                    else
                    {
                        break;
                    }
                }
                // Armor, rings and accessories follow the matching weapons in that order, each
                // skipping equipped entries and continuing from the filledCells the previous loop
                // left.
                for (int i = 0; i < InventoryDatabase.Instance.listArmor.listInventory.Count; i++)
                {

                    if (!InventoryDatabase.Instance.listArmor.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listArmor.listInventory[i]);
                        filledCells++;
                    }


                }
                // Rings start at the cell after the last armor, keeping one unbroken run.
                for (int i = 0; i < InventoryDatabase.Instance.listRing.listInventory.Count; i++)
                {

                    if (!InventoryDatabase.Instance.listRing.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listRing.listInventory[i]);
                        filledCells++;
                    }


                }
                for (int i = 0; i < InventoryDatabase.Instance.listAccessory.listInventory.Count; i++)
                {

                    if (!InventoryDatabase.Instance.listAccessory.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listAccessory.listInventory[i]);
                        filledCells++;
                    }


                }

                // Resumes at matchingWeapons, so weapons visited by the first pass are not visited
                // again and non-matching weapons land after all accessories. Example: weapons
                // sorted match, match, other, other give matchingWeapons 2, and this loop visits
                // positions 2 and 3.
                for (int i = matchingWeapons; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
                {
                    // The != test limits this pass to non-matching weapons; a matching weapon
                    // sorted after the first mismatch is placed by neither pass.
                    if (InventoryDatabase.Instance.Weapon[InventoryDatabase.Instance.listWeapon.listInventory[i].indexInventory].CharacterItem != SelectChar.Instance.player.ElementCharacter)
                    {

                        if (!InventoryDatabase.Instance.listWeapon.listInventory[i].isUse)
                        {
                            listItemInventory[filledCells].Init(InventoryDatabase.Instance.listWeapon.listInventory[i]);
                            filledCells++;
                        }

                    }
                }
               
                // Resets the cells past the last placed item.
                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[4];
                selected.localPosition = Vector2.zero;

                break;
            // Any index other than 0 to 4 draws the same combined view as case 4, marker included,
            // so out-of-range tab values never index listBt beyond element 4.
            default:
                filledCells = 0;
                matchingWeapons = 0;
                // Same capacity-based height as case 4.
                gridHeight = ((int)(countSlot / 5.0f) + (countSlot % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                InventoryDatabase.Instance.listWeapon.listInventory.Sort();
                InventoryDatabase.Instance.listArmor.listInventory.Sort();
                InventoryDatabase.Instance.listRing.listInventory.Sort();
                InventoryDatabase.Instance.listAccessory.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
                {

                    if (InventoryDatabase.Instance.Weapon[InventoryDatabase.Instance.listWeapon.listInventory[i].indexInventory].CharacterItem == SelectChar.Instance.player.ElementCharacter)
                    {
                        if (!InventoryDatabase.Instance.listWeapon.listInventory[i].isUse)
                        {
                            listItemInventory[filledCells].Init(InventoryDatabase.Instance.listWeapon.listInventory[i]);
                            filledCells++;
                        }
                       
                        matchingWeapons++;
                    }
                    else
                    {
                        break;
                    }
                }
                for (int i = 0; i < InventoryDatabase.Instance.listArmor.listInventory.Count; i++)
                {

                    if (!InventoryDatabase.Instance.listArmor.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listArmor.listInventory[i]);
                        filledCells++;
                    }


                }
                for (int i = 0; i < InventoryDatabase.Instance.listRing.listInventory.Count; i++)
                {

                    if (!InventoryDatabase.Instance.listRing.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listRing.listInventory[i]);
                        filledCells++;
                    }


                }
                for (int i = 0; i < InventoryDatabase.Instance.listAccessory.listInventory.Count; i++)
                {

                    if (!InventoryDatabase.Instance.listAccessory.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listAccessory.listInventory[i]);
                        filledCells++;
                    }


                }
                for (int i = matchingWeapons; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
                {
                    if (InventoryDatabase.Instance.Weapon[InventoryDatabase.Instance.listWeapon.listInventory[i].indexInventory].CharacterItem != SelectChar.Instance.player.ElementCharacter)
                    {

                        if (!InventoryDatabase.Instance.listWeapon.listInventory[i].isUse)
                        {
                            listItemInventory[filledCells].Init(InventoryDatabase.Instance.listWeapon.listInventory[i]);
                            filledCells++;
                        }

                    }
                }
               
                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[4];
                selected.localPosition = Vector2.zero;

                break;
        }
    }
    /// <summary>
    /// Upgrade view: lists entries from the category given by baseInventory.typeInventory (0
    /// weapon, 1 armor, 2 ring, 3 accessory) that share its indexInventory and curStar, are neither
    /// equipped nor locked, and whose id is not in listInUpgrade. It leaves oldindex and txtSlot as
    /// they are, so ShowOld can return to the earlier tab.
    /// </summary>
    public void Show(BaseInventory baseInventory,string []listInUpgrade)
    {
        int gridHeight = 0;
        int filledCells = 0;
        switch (baseInventory.typeInventory)
        {
            case 0:
                filledCells = 0;
                // Sorted before filtering, so candidates appear in the list's default order.
                InventoryDatabase.Instance.listWeapon.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
                {
                    if (!InventoryDatabase.Instance.listWeapon.listInventory[i].isUse)// chưa set
                    {
                        // Locked entries are left out only in this view; Show(int) places them
                        // like any other.
                        if (!InventoryDatabase.Instance.listWeapon.listInventory[i].isLock)
                        {
                            if (InventoryDatabase.Instance.listWeapon.listInventory[i].indexInventory == baseInventory.indexInventory)//   giống
                            {
                               
                                // Rank must equal the base item's curStar exactly; a higher or
                                // lower rank is skipped.
                                if (InventoryDatabase.Instance.listWeapon.listInventory[i].curStar == baseInventory.curStar)// cùng rank
                                {
                                  
                                    // CheckList returns false when the id already appears in
                                    // listInUpgrade, so entries already chosen are not offered
                                    // again.
                                    if (CheckList(InventoryDatabase.Instance.listWeapon.listInventory[i].id, listInUpgrade))
                                    {
                                        // Passes true as Init's second argument, unlike Show(int),
                                        // which uses the one-argument form.
                                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listWeapon.listInventory[i],true);
                                        filledCells++;
                                    }
                                  
                                    
                                }
                                
                            }
                        }
                    }
                }
                // Height here comes from filledCells after filtering, not from the list count: 7
                // candidates give 1 + 1 = 2 rows, 350; none give 10.
                gridHeight = ((int)(filledCells / 5.0f) + (filledCells % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[0];
                // The marker goes to listBt[0] for every category in this view, not to the
                // category's own tab.
                selected.localPosition = Vector2.zero;

                break;
            // Armor candidates, filtered the same way.
            case 1:
                filledCells = 0;
                InventoryDatabase.Instance.listArmor.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listArmor.listInventory.Count; i++)
                {
                    if (!InventoryDatabase.Instance.listArmor.listInventory[i].isUse)// chưa set
                    {
                        if (!InventoryDatabase.Instance.listArmor.listInventory[i].isLock)
                        {
                            if (InventoryDatabase.Instance.listArmor.listInventory[i].indexInventory == baseInventory.indexInventory)//   giống
                            {
                                if (InventoryDatabase.Instance.listArmor.listInventory[i].curStar == baseInventory.curStar)// cùng rank
                                {
                                    
                                    if (CheckList(InventoryDatabase.Instance.listArmor.listInventory[i].id, listInUpgrade))
                                    {
                                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listArmor.listInventory[i],true);
                                        filledCells++;
                                    }
                                   
                                }
                            }
                        }
                    }
                }
                // e.g. 10 armor candidates give 2 + 0 = 2 rows, 350.
                gridHeight = ((int)(filledCells / 5.0f) + (filledCells % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[0];
                selected.localPosition = Vector2.zero;

                break;
            // Ring candidates, filtered the same way.
            case 2:
                filledCells = 0;
                InventoryDatabase.Instance.listRing.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listRing.listInventory.Count; i++)
                {
                    if (!InventoryDatabase.Instance.listRing.listInventory[i].isUse)// chưa set
                    {
                        if (!InventoryDatabase.Instance.listRing.listInventory[i].isLock)
                        {
                            if (InventoryDatabase.Instance.listRing.listInventory[i].indexInventory == baseInventory.indexInventory)//   giống
                            {
                                if (InventoryDatabase.Instance.listRing.listInventory[i].curStar == baseInventory.curStar)// cùng rank
                                {
                                   
                                    if (CheckList(InventoryDatabase.Instance.listRing.listInventory[i].id, listInUpgrade))
                                    {
                                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listRing.listInventory[i], true);
                                        filledCells++;
                                    }
                                   
                                }
                            }
                        }
                    }
                }
                gridHeight = ((int)(filledCells / 5.0f) + (filledCells % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[0];
                selected.localPosition = Vector2.zero;

                break;
            // Accessory candidates. The switch has no default, so any other typeInventory leaves
            // cells, sizes and marker untouched.
            case 3:
                filledCells = 0;
                InventoryDatabase.Instance.listAccessory.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listAccessory.listInventory.Count; i++)
                {
                    if (!InventoryDatabase.Instance.listAccessory.listInventory[i].isUse)// chưa set
                    {
                        if (!InventoryDatabase.Instance.listAccessory.listInventory[i].isLock)
                        {
                            if (InventoryDatabase.Instance.listAccessory.listInventory[i].indexInventory == baseInventory.indexInventory)//   giống
                            {
                                if (InventoryDatabase.Instance.listAccessory.listInventory[i].curStar == baseInventory.curStar)// cùng rank
                                {
                                   
                                    if (CheckList(InventoryDatabase.Instance.listAccessory.listInventory[i].id, listInUpgrade))
                                    {
                                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listAccessory.listInventory[i], true);
                                        filledCells++;
                                    }
                                    
                                }
                            }
                        }
                    }
                }
                gridHeight = ((int)(filledCells / 5.0f) + (filledCells % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[0];
                selected.localPosition = Vector2.zero;

                break;
        }
        


    }
    /// <summary>
    /// Redraws the tab last chosen by Show(int), with the same per-index steps as Show but without
    /// writing oldindex. After the upgrade overload repacks the cells, this returns them to the
    /// previous tab's listing.
    /// </summary>
    public void ShowOld()
    {
        int matchingWeapons = 0;
        int gridHeight = 0;
        int filledCells = 0;
        // Copied from the field; nothing in this method changes oldindex.
        int index = oldindex;
        txtSlot.text = InventoryDatabase.Instance.GetSlot() + "/" + PlayerPrefs.GetInt("slotinventory", 51);

        switch (index)
        {

            case 0:
                filledCells = 0;
                // Same rounding as Show: e.g. 15 weapons give 3 + 0 = 3 rows, 520.
                gridHeight = ((int)(InventoryDatabase.Instance.listWeapon.listInventory.Count / 5.0f) + (InventoryDatabase.Instance.listWeapon.listInventory.Count % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                InventoryDatabase.Instance.listWeapon.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
                {
                    if (!InventoryDatabase.Instance.listWeapon.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listWeapon.listInventory[i]);
                        filledCells++;
                    }

                }
                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[0];
                selected.localPosition = Vector2.zero;

                break;
            // Armor tab, marker on listBt[1].
            case 1:
                filledCells = 0;
                gridHeight = ((int)(InventoryDatabase.Instance.listArmor.listInventory.Count / 5.0f) + (InventoryDatabase.Instance.listArmor.listInventory.Count % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                InventoryDatabase.Instance.listArmor.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listArmor.listInventory.Count; i++)
                {
                    if (!InventoryDatabase.Instance.listArmor.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listArmor.listInventory[i]);
                        filledCells++;
                    }


                }
                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[1];
                selected.localPosition = Vector2.zero;

                break;
            // Ring tab, marker on listBt[2].
            case 2:
                filledCells = 0;
                gridHeight = ((int)(InventoryDatabase.Instance.listRing.listInventory.Count / 5.0f) + (InventoryDatabase.Instance.listRing.listInventory.Count % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                InventoryDatabase.Instance.listRing.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listRing.listInventory.Count; i++)
                {
                    if (!InventoryDatabase.Instance.listRing.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listRing.listInventory[i]);
                        filledCells++;
                    }


                }
                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[2];
                selected.localPosition = Vector2.zero;

                break;
            // Accessory tab, marker on listBt[3].
            case 3:
                filledCells = 0;
                gridHeight = ((int)(InventoryDatabase.Instance.listAccessory.listInventory.Count / 5.0f) + (InventoryDatabase.Instance.listAccessory.listInventory.Count % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                InventoryDatabase.Instance.listAccessory.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listAccessory.listInventory.Count; i++)
                {
                    if (!InventoryDatabase.Instance.listAccessory.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listAccessory.listInventory[i]);
                        filledCells++;
                    }

                }
                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[3];
                selected.localPosition = Vector2.zero;

                break;
            // Combined view, with the same order as Show's case 4: matching weapons, armor, rings,
            // accessories, then the remaining weapons.
            case 4:
                matchingWeapons = 0;
                filledCells = 0;
                // e.g. a capacity of 55 gives 11 + 0 = 11 rows, 1880.
                gridHeight = ((int)(countSlot / 5.0f) + (countSlot % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                InventoryDatabase.Instance.listWeapon.listInventory.Sort();
                InventoryDatabase.Instance.listArmor.listInventory.Sort();
                InventoryDatabase.Instance.listRing.listInventory.Sort();
                InventoryDatabase.Instance.listAccessory.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
                {

                    if (InventoryDatabase.Instance.Weapon[InventoryDatabase.Instance.listWeapon.listInventory[i].indexInventory].CharacterItem == SelectChar.Instance.player.ElementCharacter)
                    {
                        if (!InventoryDatabase.Instance.listWeapon.listInventory[i].isUse)
                        {
                            listItemInventory[filledCells].Init(InventoryDatabase.Instance.listWeapon.listInventory[i]);
                            filledCells++;
                        }

                        // Counts equipped matches too, so the last weapon pass resumes at the
                        // first mismatch's list position.
                        matchingWeapons++;
                    }
                    else
                    {
                        break;
                    }
                }
                for (int i = 0; i < InventoryDatabase.Instance.listArmor.listInventory.Count; i++)
                {

                    if (!InventoryDatabase.Instance.listArmor.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listArmor.listInventory[i]);
                        filledCells++;
                    }


                }
                for (int i = 0; i < InventoryDatabase.Instance.listRing.listInventory.Count; i++)
                {

                    if (!InventoryDatabase.Instance.listRing.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listRing.listInventory[i]);
                        filledCells++;
                    }


                }
                for (int i = 0; i < InventoryDatabase.Instance.listAccessory.listInventory.Count; i++)
                {

                    if (!InventoryDatabase.Instance.listAccessory.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listAccessory.listInventory[i]);
                        filledCells++;
                    }


                }
                // Starts at matchingWeapons to skip the weapons the first pass already visited.
                for (int i = matchingWeapons; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
                {
                    if (InventoryDatabase.Instance.Weapon[InventoryDatabase.Instance.listWeapon.listInventory[i].indexInventory].CharacterItem != SelectChar.Instance.player.ElementCharacter)
                    {

                        if (!InventoryDatabase.Instance.listWeapon.listInventory[i].isUse)
                        {
                            listItemInventory[filledCells].Init(InventoryDatabase.Instance.listWeapon.listInventory[i]);
                            filledCells++;
                        }

                    }
                }

                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[4];
                selected.localPosition = Vector2.zero;

                break;
            // Reached when oldindex is outside 0 to 4, which only happens if Show(int) was given
            // such a value; draws the combined view.
            default:
                filledCells = 0;
                matchingWeapons = 0;
                gridHeight = ((int)(countSlot / 5.0f) + (countSlot % 5.0f == 0 ? 0 : 1)) * 170 + 10;
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                rectGrid.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, gridHeight);
                InventoryDatabase.Instance.listWeapon.listInventory.Sort();
                InventoryDatabase.Instance.listArmor.listInventory.Sort();
                InventoryDatabase.Instance.listRing.listInventory.Sort();
                InventoryDatabase.Instance.listAccessory.listInventory.Sort();
                for (int i = 0; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
                {

                    if (InventoryDatabase.Instance.Weapon[InventoryDatabase.Instance.listWeapon.listInventory[i].indexInventory].CharacterItem == SelectChar.Instance.player.ElementCharacter)
                    {
                        if (!InventoryDatabase.Instance.listWeapon.listInventory[i].isUse)
                        {
                            listItemInventory[filledCells].Init(InventoryDatabase.Instance.listWeapon.listInventory[i]);
                            filledCells++;
                        }

                        matchingWeapons++;
                    }
                    else
                    {
                        break;
                    }
                }
                for (int i = 0; i < InventoryDatabase.Instance.listArmor.listInventory.Count; i++)
                {

                    if (!InventoryDatabase.Instance.listArmor.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listArmor.listInventory[i]);
                        filledCells++;
                    }


                }
                for (int i = 0; i < InventoryDatabase.Instance.listRing.listInventory.Count; i++)
                {

                    if (!InventoryDatabase.Instance.listRing.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listRing.listInventory[i]);
                        filledCells++;
                    }


                }
                for (int i = 0; i < InventoryDatabase.Instance.listAccessory.listInventory.Count; i++)
                {

                    if (!InventoryDatabase.Instance.listAccessory.listInventory[i].isUse)
                    {
                        listItemInventory[filledCells].Init(InventoryDatabase.Instance.listAccessory.listInventory[i]);
                        filledCells++;
                    }


                }
                for (int i = matchingWeapons; i < InventoryDatabase.Instance.listWeapon.listInventory.Count; i++)
                {
                    if (InventoryDatabase.Instance.Weapon[InventoryDatabase.Instance.listWeapon.listInventory[i].indexInventory].CharacterItem != SelectChar.Instance.player.ElementCharacter)
                    {

                        if (!InventoryDatabase.Instance.listWeapon.listInventory[i].isUse)
                        {
                            listItemInventory[filledCells].Init(InventoryDatabase.Instance.listWeapon.listInventory[i]);
                            filledCells++;
                        }

                    }
                }

                for (int i = filledCells; i < listItemInventory.Count; i++)
                {
                    listItemInventory[i].Init(null);
                }
                //chọn đang bật 
                selected.parent = listBt[4];
                selected.localPosition = Vector2.zero;

                break;
        }
    }
    /// <summary>
    /// Returns true when value equals no element of listInUpgrade and false on the first match, so
    /// true means the id is absent. An empty array gives true; a null array throws
    /// NullReferenceException at Length.
    /// </summary>
    bool CheckList(string value, string [] listInUpgrade)
    {
        for(int i = 0; i < listInUpgrade.Length; i++)
        {
            // String == is an ordinal, case-sensitive comparison, and two nulls compare equal.
            if(value== listInUpgrade[i])
            {
                return false;
            }
        }
        return true;
    }
}
