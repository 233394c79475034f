/*
 * Drives a character's skill panel of three active and two passive skill rows, filling each row
 * from the selected character's skill tables and levels and opening one detail box at a time below
 * a chosen row. The ShowSkill methods toggle which row is open by setting indexShow, ismax and
 * isMove and filling infoskill. Update then eases every row toward its target height each frame
 * until all have settled. The upgrade methods spend a skill point, reopen the detail box with the
 * new level, save through slChar and redraw the rows with ReShow. Init must run after slChar has
 * its player data, since ReShow reads it at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkillCharControl : MonoBehaviour
{
	/// <summary>
	/// Snaps every row to its resting slot without animation, closes the detail box and marks no
	/// row as open, then redraws the rows.
	/// </summary>
	public void Init()
	{
		for (int i = 0; i < this.listSkillUi.Length; i++)
		{
			// Row i rests at y = (-i - 0.5) * sizeUiH; with sizeUiH 100, row 0 sits at -50 and row
			// 2 at -250.
			this.listSkillUi[i].transform.localPosition = new Vector3(this.sizeUIW, (float)(-(float)i - 0.5f) * this.sizeUiH, 0f);
		}
		this.infoskill.ForceClose();
		this.isMove = false;
		// 10 means no row is open: it is above every row index, so Update pushes no row down.
		this.indexShow = 10;
		this.ismax = false;
		this.ReShow();
	}

	/// <summary>
	/// Builds a skill's description by replacing the placeholder words "value" and "cooldown" in
	/// its template with the numbers for the character's current level plus their suffixes. Level
	/// values come from playerB's tables, and the level index comes from player.
	/// </summary>
	public string GetStringSkill(PlayerBase playerB, BasePlayer player, int indexSkill, bool isActive)
	{
		string result = string.Empty;
		if (isActive)
		{
			result = playerB.valueSkillActive[indexSkill].desSkill;
			// The skill index picks which level field is used: active 0 to 2 read levelSkill1 to
			// levelSkill3. Any other index returns the template unchanged.
			switch (indexSkill)
			{
			case 0:
				if (result.Contains("value"))
				{
					// Replace swaps every occurrence, so a template that uses "value" twice gets
					// the number twice.
					result = result.Replace("value", playerB.valueSkillActive[indexSkill].valueSkill[player.levelSkill1].Value + playerB.valueSkillActive[indexSkill].stringvalua);
				}
				if (result.Contains("cooldown"))
				{
					result = result.Replace("cooldown", playerB.valueSkillActive[indexSkill].valueSkill[player.levelSkill1].CoolDown + playerB.valueSkillActive[indexSkill].stringcooldown);
				}
				break;
			case 1:
				if (result.Contains("value"))
				{
					result = result.Replace("value", playerB.valueSkillActive[indexSkill].valueSkill[player.levelSkill2].Value + playerB.valueSkillActive[indexSkill].stringvalua);
				}
				if (result.Contains("cooldown"))
				{
					result = result.Replace("cooldown", playerB.valueSkillActive[indexSkill].valueSkill[player.levelSkill2].CoolDown + playerB.valueSkillActive[indexSkill].stringcooldown);
				}
				break;
			case 2:
				if (result.Contains("value"))
				{
					result = result.Replace("value", playerB.valueSkillActive[indexSkill].valueSkill[player.levelSkill3].Value + playerB.valueSkillActive[indexSkill].stringvalua);
				}
				if (result.Contains("cooldown"))
				{
					result = result.Replace("cooldown", playerB.valueSkillActive[indexSkill].valueSkill[player.levelSkill3].CoolDown + playerB.valueSkillActive[indexSkill].stringcooldown);
				}
				break;
			}
		}
		else
		{
			result = playerB.valueSkillPassive[indexSkill].desSkill;
			// Passive indices 0 and 1 read levelPassiveSkill1 and levelPassiveSkill2. Any other
			// index returns the template unchanged.
			switch (indexSkill)
			{
			case 0:
				if (result.Contains("value"))
				{
					result = result.Replace("value", playerB.valueSkillPassive[indexSkill].valueSkill[player.levelPassiveSkill1].Value + playerB.valueSkillPassive[indexSkill].stringvalua);
				}
				if (result.Contains("cooldown"))
				{
					result = result.Replace("cooldown", playerB.valueSkillPassive[indexSkill].valueSkill[player.levelPassiveSkill1].CoolDown + playerB.valueSkillPassive[indexSkill].stringcooldown);
				}
				break;
			case 1:
				if (result.Contains("value"))
				{
					result = result.Replace("value", playerB.valueSkillPassive[indexSkill].valueSkill[player.levelPassiveSkill2].Value + playerB.valueSkillPassive[indexSkill].stringvalua);
				}
				if (result.Contains("cooldown"))
				{
					result = result.Replace("cooldown", playerB.valueSkillPassive[indexSkill].valueSkill[player.levelPassiveSkill2].CoolDown + playerB.valueSkillPassive[indexSkill].stringcooldown);
				}
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Animates the rows only while isMove is set. The flag is cleared first and set again only if
	/// some row is still more than 0.3 units from its target, so motion stops by itself once all
	/// rows have settled.
	/// </summary>
	private void Update()
	{
		if (this.isMove)
		{
			this.isMove = false;
			for (int i = 0; i < this.listSkillUi.Length; i++)
			{
				if (i <= this.indexShow)
				{
					// Each frame a row covers 30% of its remaining distance. Rows at or above the
					// open row keep their resting slot.
					this.listSkillUi[i].transform.localPosition = new Vector3(this.sizeUIW, Mathf.Lerp(this.listSkillUi[i].transform.localPosition.y, (float)(-(float)i - 0.5f) * this.sizeUiH, 0.3f), 0f);
					if (!this.isMove && Mathf.Abs(this.listSkillUi[i].transform.localPosition.y - (float)(-(float)i - 0.5f) * this.sizeUiH) > 0.3f)
					{
						this.isMove = true;
					}
				}
				else
				{
					// Rows below the open row drop by sizeInfo, or by half of it when the open
					// skill is at max level, to make room for the detail box. With sizeInfo 300
					// and ismax set, the drop is 150; the division is integer division.
					this.listSkillUi[i].transform.localPosition = new Vector3(this.sizeUIW, Mathf.Lerp(this.listSkillUi[i].transform.localPosition.y, (float)(-(float)i - 0.5f) * this.sizeUiH - this.sizeInfo / (this.ismax ? 2 : 1), 0.3f), 0f);
					if (!this.isMove && Mathf.Abs(this.listSkillUi[i].transform.localPosition.y - ((float)(-(float)i - 0.5f) * this.sizeUiH - this.sizeInfo / (this.ismax ? 2 : 1))) > 0.3f)
					{
						this.isMove = true;
					}
				}
			}
			// Once every row is in place, infoskill is told the movement is over.
			if (!this.isMove)
			{
				this.infoskill.OutMove();
			}
		}
	}

	/// <summary>
	/// Toggles the detail box for the first active skill. If it is already open it closes it;
	/// otherwise it opens it below row 0.
	/// </summary>
	public void ShowSkill1()
	{
		if (this.indexShow == 0)
		{
			this.indexShow = 10;
			this.isMove = true;
			// Cleared before the level check so a lower level leaves ismax false; the max-level
			// branch sets it again.
			this.ismax = false;
			// Level 2 is the top level, so only the current stats are shown. Below that, the
			// current level and the next one (index level + 1) are both passed. The level label is
			// level + 1, so level 0 shows as "1".
			if (this.slChar.basePlayer.levelSkill1 == 2)
			{
				this.ismax = true;
				this.infoskill.InitMax(this.slChar.basePlayer.levelSkill1 + 1f + string.Empty, this.slChar.player.valueSkillActive[0].valueSkill[this.slChar.basePlayer.levelSkill1].Value + this.slChar.player.valueSkillActive[0].stringvalua, this.slChar.player.valueSkillActive[0].valueSkill[this.slChar.basePlayer.levelSkill1].CoolDown + this.slChar.player.valueSkillActive[0].stringcooldown, true, Vector3.zero);
				return;
			}
			this.ismax = false;
			this.infoskill.Init(this.slChar.basePlayer.levelSkill1 + 1f + string.Empty, this.slChar.player.valueSkillActive[0].valueSkill[this.slChar.basePlayer.levelSkill1].Value + this.slChar.player.valueSkillActive[0].stringvalua, this.slChar.player.valueSkillActive[0].valueSkill[this.slChar.basePlayer.levelSkill1].CoolDown + this.slChar.player.valueSkillActive[0].stringcooldown, this.slChar.basePlayer.levelSkill1 + 2f + string.Empty, this.slChar.player.valueSkillActive[0].valueSkill[this.slChar.basePlayer.levelSkill1 + 1].Value + this.slChar.player.valueSkillActive[0].stringvalua, this.slChar.player.valueSkillActive[0].valueSkill[this.slChar.basePlayer.levelSkill1 + 1].CoolDown + this.slChar.player.valueSkillActive[0].stringcooldown, true, Vector3.zero);
		}
		else
		{
			this.isMove = true;
			this.indexShow = 0;
			if (this.slChar.basePlayer.levelSkill1 == 2)
			{
				this.ismax = true;
				// The box is placed under the row at y = -(row + 1) * sizeUiH - sizeInfo / 2; for
				// row 0 that is -sizeUiH - sizeInfo / 2.
				this.infoskill.InitMax(this.slChar.basePlayer.levelSkill1 + 1f + string.Empty, this.slChar.player.valueSkillActive[0].valueSkill[this.slChar.basePlayer.levelSkill1].Value + this.slChar.player.valueSkillActive[0].stringvalua, this.slChar.player.valueSkillActive[0].valueSkill[this.slChar.basePlayer.levelSkill1].CoolDown + this.slChar.player.valueSkillActive[0].stringcooldown, false, new Vector3(this.sizeUIW, (float)(-(float)this.sizeUiH - this.sizeInfo / 2), 0f));
				return;
			}
			this.ismax = false;
			this.infoskill.Init(this.slChar.basePlayer.levelSkill1 + 1f + string.Empty, this.slChar.player.valueSkillActive[0].valueSkill[this.slChar.basePlayer.levelSkill1].Value + this.slChar.player.valueSkillActive[0].stringvalua, this.slChar.player.valueSkillActive[0].valueSkill[this.slChar.basePlayer.levelSkill1].CoolDown + this.slChar.player.valueSkillActive[0].stringcooldown, this.slChar.basePlayer.levelSkill1 + 2f + string.Empty, this.slChar.player.valueSkillActive[0].valueSkill[this.slChar.basePlayer.levelSkill1 + 1].Value + this.slChar.player.valueSkillActive[0].stringvalua, this.slChar.player.valueSkillActive[0].valueSkill[this.slChar.basePlayer.levelSkill1 + 1].CoolDown + this.slChar.player.valueSkillActive[0].stringcooldown, false, new Vector3(this.sizeUIW, (float)(-(float)this.sizeUiH - this.sizeInfo / 2), 0f));
		}
	}

	/// <summary>
	/// Same toggle as ShowSkill1 for the second active skill, which is row 1 and uses levelSkill2.
	/// </summary>
	public void ShowSkill2()
	{
		if (this.indexShow == 1)
		{
			this.indexShow = 10;
			this.isMove = true;
			this.ismax = false;
			if (this.slChar.basePlayer.levelSkill2 == 2)
			{
				this.ismax = true;
				this.infoskill.InitMax(this.slChar.basePlayer.levelSkill2 + 1f + string.Empty, this.slChar.player.valueSkillActive[1].valueSkill[this.slChar.basePlayer.levelSkill2].Value + this.slChar.player.valueSkillActive[1].stringvalua, this.slChar.player.valueSkillActive[1].valueSkill[this.slChar.basePlayer.levelSkill2].CoolDown + this.slChar.player.valueSkillActive[1].stringcooldown, true, Vector3.zero);
				return;
			}
			this.ismax = false;
			this.infoskill.Init(this.slChar.basePlayer.levelSkill2 + 1f + string.Empty, this.slChar.player.valueSkillActive[1].valueSkill[this.slChar.basePlayer.levelSkill2].Value + this.slChar.player.valueSkillActive[1].stringvalua, this.slChar.player.valueSkillActive[1].valueSkill[this.slChar.basePlayer.levelSkill2].CoolDown + this.slChar.player.valueSkillActive[1].stringcooldown, this.slChar.basePlayer.levelSkill2 + 2f + string.Empty, this.slChar.player.valueSkillActive[1].valueSkill[this.slChar.basePlayer.levelSkill2 + 1].Value + this.slChar.player.valueSkillActive[1].stringvalua, this.slChar.player.valueSkillActive[1].valueSkill[this.slChar.basePlayer.levelSkill2 + 1].CoolDown + this.slChar.player.valueSkillActive[1].stringcooldown, true, Vector3.zero);
		}
		else
		{
			this.isMove = true;
			this.indexShow = 1;
			if (this.slChar.basePlayer.levelSkill2 == 2)
			{
				this.ismax = true;
				// Box position for row 1: -2 * sizeUiH - sizeInfo / 2.
				this.infoskill.InitMax(this.slChar.basePlayer.levelSkill2 + 1f + string.Empty, this.slChar.player.valueSkillActive[1].valueSkill[this.slChar.basePlayer.levelSkill2].Value + this.slChar.player.valueSkillActive[1].stringvalua, this.slChar.player.valueSkillActive[1].valueSkill[this.slChar.basePlayer.levelSkill2].CoolDown + this.slChar.player.valueSkillActive[1].stringcooldown, false, new Vector3(this.sizeUIW, -2 * this.sizeUiH - this.sizeInfo / 2, 0f));
				return;
			}
			this.ismax = false;
			this.infoskill.Init(this.slChar.basePlayer.levelSkill2 + 1f + string.Empty, this.slChar.player.valueSkillActive[1].valueSkill[this.slChar.basePlayer.levelSkill2].Value + this.slChar.player.valueSkillActive[1].stringvalua, this.slChar.player.valueSkillActive[1].valueSkill[this.slChar.basePlayer.levelSkill2].CoolDown + this.slChar.player.valueSkillActive[1].stringcooldown, this.slChar.basePlayer.levelSkill2 + 2f + string.Empty, this.slChar.player.valueSkillActive[1].valueSkill[this.slChar.basePlayer.levelSkill2 + 1].Value + this.slChar.player.valueSkillActive[1].stringvalua, this.slChar.player.valueSkillActive[1].valueSkill[this.slChar.basePlayer.levelSkill2 + 1].CoolDown + this.slChar.player.valueSkillActive[1].stringcooldown, false, new Vector3(this.sizeUIW, -2 * this.sizeUiH - this.sizeInfo / 2, 0f));
		}
	}

	/// <summary>
	/// Same toggle as ShowSkill1 for the third active skill, which is row 2 and uses levelSkill3.
	/// </summary>
	public void ShowSkill3()
	{
		if (this.indexShow == 2)
		{
			this.indexShow = 10;
			this.isMove = true;
			this.ismax = false;
			if (this.slChar.basePlayer.levelSkill3 == 2)
			{
				this.ismax = true;
				this.infoskill.InitMax(this.slChar.basePlayer.levelSkill3 + 1f + string.Empty, this.slChar.player.valueSkillActive[2].valueSkill[this.slChar.basePlayer.levelSkill3].Value + this.slChar.player.valueSkillActive[2].stringvalua, this.slChar.player.valueSkillActive[2].valueSkill[this.slChar.basePlayer.levelSkill3].CoolDown + this.slChar.player.valueSkillActive[2].stringcooldown, true, Vector3.zero);
				return;
			}
			this.ismax = false;
			this.infoskill.Init(this.slChar.basePlayer.levelSkill3 + 1f + string.Empty, this.slChar.player.valueSkillActive[2].valueSkill[this.slChar.basePlayer.levelSkill3].Value + this.slChar.player.valueSkillActive[2].stringvalua, this.slChar.player.valueSkillActive[2].valueSkill[this.slChar.basePlayer.levelSkill3].CoolDown + this.slChar.player.valueSkillActive[2].stringcooldown, this.slChar.basePlayer.levelSkill3 + 2f + string.Empty, this.slChar.player.valueSkillActive[2].valueSkill[this.slChar.basePlayer.levelSkill3 + 1].Value + this.slChar.player.valueSkillActive[2].stringvalua, this.slChar.player.valueSkillActive[2].valueSkill[this.slChar.basePlayer.levelSkill3 + 1].CoolDown + this.slChar.player.valueSkillActive[2].stringcooldown, true, Vector3.zero);
		}
		else
		{
			this.isMove = true;
			this.indexShow = 2;
			if (this.slChar.basePlayer.levelSkill3 == 2)
			{
				this.ismax = true;
				// Box position for row 2: -3 * sizeUiH - sizeInfo / 2.
				this.infoskill.InitMax(this.slChar.basePlayer.levelSkill3 + 1f + string.Empty, this.slChar.player.valueSkillActive[2].valueSkill[this.slChar.basePlayer.levelSkill3].Value + this.slChar.player.valueSkillActive[2].stringvalua, this.slChar.player.valueSkillActive[2].valueSkill[this.slChar.basePlayer.levelSkill3].CoolDown + this.slChar.player.valueSkillActive[2].stringcooldown, false, new Vector3(this.sizeUIW, -3 * this.sizeUiH - this.sizeInfo / 2, 0f));
				return;
			}
			this.ismax = false;
			this.infoskill.Init(this.slChar.basePlayer.levelSkill3 + 1f + string.Empty, this.slChar.player.valueSkillActive[2].valueSkill[this.slChar.basePlayer.levelSkill3].Value + this.slChar.player.valueSkillActive[2].stringvalua, this.slChar.player.valueSkillActive[2].valueSkill[this.slChar.basePlayer.levelSkill3].CoolDown + this.slChar.player.valueSkillActive[2].stringcooldown, this.slChar.basePlayer.levelSkill3 + 2f + string.Empty, this.slChar.player.valueSkillActive[2].valueSkill[this.slChar.basePlayer.levelSkill3 + 1].Value + this.slChar.player.valueSkillActive[2].stringvalua, this.slChar.player.valueSkillActive[2].valueSkill[this.slChar.basePlayer.levelSkill3 + 1].CoolDown + this.slChar.player.valueSkillActive[2].stringcooldown, false, new Vector3(this.sizeUIW, -3 * this.sizeUiH - this.sizeInfo / 2, 0f));
		}
	}

	/// <summary>
	/// Toggles the detail box for the first passive skill, which is row 3. Passive skills always
	/// use the single-level InitMax form, so ismax is set on both paths.
	/// </summary>
	public void ShowSkill4()
	{
		if (this.indexShow == 3)
		{
			this.indexShow = 10;
			this.isMove = true;
			this.ismax = true;
			this.infoskill.InitMax(this.slChar.basePlayer.levelPassiveSkill1 + 1f + string.Empty, this.slChar.player.valueSkillPassive[0].valueSkill[this.slChar.basePlayer.levelPassiveSkill1].Value + this.slChar.player.valueSkillPassive[0].stringvalua, this.slChar.player.valueSkillPassive[0].valueSkill[this.slChar.basePlayer.levelPassiveSkill1].CoolDown + this.slChar.player.valueSkillPassive[0].stringcooldown, true, Vector3.zero);
			return;
		}
		this.isMove = true;
		this.indexShow = 3;
		this.ismax = true;
		this.infoskill.InitMax(this.slChar.basePlayer.levelPassiveSkill1 + 1f + string.Empty, this.slChar.player.valueSkillPassive[0].valueSkill[this.slChar.basePlayer.levelPassiveSkill1].Value + this.slChar.player.valueSkillPassive[0].stringvalua, this.slChar.player.valueSkillPassive[0].valueSkill[this.slChar.basePlayer.levelPassiveSkill1].CoolDown + this.slChar.player.valueSkillPassive[0].stringcooldown, false, new Vector3(this.sizeUIW, -4 * this.sizeUiH - this.sizeInfo / 2, 0f));
	}

	/// <summary>
	/// Same toggle as ShowSkill4 for the second passive skill, which is row 4.
	/// </summary>
	public void ShowSkill5()
	{
		if (this.indexShow == 4)
		{
			this.indexShow = 10;
			this.isMove = true;
			this.ismax = true;
			this.infoskill.InitMax(this.slChar.basePlayer.levelPassiveSkill2 + 1f + string.Empty, this.slChar.player.valueSkillPassive[1].valueSkill[this.slChar.basePlayer.levelPassiveSkill2].Value + this.slChar.player.valueSkillPassive[1].stringvalua, this.slChar.player.valueSkillPassive[1].valueSkill[this.slChar.basePlayer.levelPassiveSkill2].CoolDown + this.slChar.player.valueSkillPassive[1].stringcooldown, true, Vector3.zero);
			return;
		}
		this.isMove = true;
		this.indexShow = 4;
		this.ismax = true;
		this.infoskill.InitMax(this.slChar.basePlayer.levelPassiveSkill2 + 1f + string.Empty, this.slChar.player.valueSkillPassive[1].valueSkill[this.slChar.basePlayer.levelPassiveSkill2].Value + this.slChar.player.valueSkillPassive[1].stringvalua, this.slChar.player.valueSkillPassive[1].valueSkill[this.slChar.basePlayer.levelPassiveSkill2].CoolDown + this.slChar.player.valueSkillPassive[1].stringcooldown, false, new Vector3(this.sizeUIW, -5 * this.sizeUiH - this.sizeInfo / 2, 0f));
	}

	/// <summary>
	/// Spends one skill point to raise the first active skill, but only while a point is left and
	/// the level is below the cap of 2.
	/// </summary>
	public void UpGradeSkill1()
	{
		if (this.slChar.basePlayer.skillPoint > 0 && this.slChar.basePlayer.levelSkill1 < 2)
		{
			this.slChar.basePlayer.levelSkill1++;
			this.slChar.basePlayer.skillPoint--;
			// Resetting indexShow makes the following ShowSkill1 take its opening branch, so the
			// box reopens under row 0 with the new level's numbers instead of closing.
			this.indexShow = 10;
			this.ShowSkill1();
			// Stores the changed level and point count before the rows are redrawn.
			this.slChar.SetPlayerData();
			this.ReShow();
		}
	}

	/// <summary>
	/// Same as UpGradeSkill1 for the second active skill.
	/// </summary>
	public void UpGradeSkill2()
	{
		if (this.slChar.basePlayer.skillPoint > 0 && this.slChar.basePlayer.levelSkill2 < 2)
		{
			this.slChar.basePlayer.levelSkill2++;
			this.slChar.basePlayer.skillPoint--;
			this.indexShow = 10;
			this.ShowSkill2();
			this.slChar.SetPlayerData();
			this.ReShow();
		}
	}

	/// <summary>
	/// Same as UpGradeSkill1 for the third active skill.
	/// </summary>
	public void UpGradeSkill3()
	{
		if (this.slChar.basePlayer.skillPoint > 0 && this.slChar.basePlayer.levelSkill3 < 2)
		{
			this.slChar.basePlayer.levelSkill3++;
			this.slChar.basePlayer.skillPoint--;
			this.indexShow = 10;
			this.ShowSkill3();
			this.slChar.SetPlayerData();
			this.ReShow();
		}
	}

	public void UpGradeSkillPassive1()
	{
	}

	public void UpGradeSkillPassive2()
	{
		// Requires a free skill point and a character not yet awakened (levelAwakenChar below 1).
		if (this.slChar.basePlayer.skillPoint > 0 && this.slChar.basePlayer.levelAwakenChar < 1)
		{
			Debug.Log("Awaken");
		}
	}

	/// <summary>
	/// Redraws the point counter and all five rows from the current levels. The rows must be in
	/// this order: three active skills, then two passive skills.
	/// </summary>
	public void ReShow()
	{
		this.skillpointText.text = this.slChar.basePlayer.skillPoint.ToString();
		// Active rows can offer an upgrade only while at least one skill point is left.
		this.listSkillUi[0].Init(this.slChar.player.valueSkillActive[0].spr, this.slChar.player.valueSkillActive[0].nameSkill, this.GetStringSkill(this.slChar.player, this.slChar.basePlayer, 0, true), this.slChar.basePlayer.levelSkill1, true, false, (this.slChar.basePlayer.skillPoint > 0) ? true : false);
		this.listSkillUi[1].Init(this.slChar.player.valueSkillActive[1].spr, this.slChar.player.valueSkillActive[1].nameSkill, this.GetStringSkill(this.slChar.player, this.slChar.basePlayer, 1, true), this.slChar.basePlayer.levelSkill2, true, false, (this.slChar.basePlayer.skillPoint > 0) ? true : false);
		this.listSkillUi[2].Init(this.slChar.player.valueSkillActive[2].spr, this.slChar.player.valueSkillActive[2].nameSkill, this.GetStringSkill(this.slChar.player, this.slChar.basePlayer, 2, true), this.slChar.basePlayer.levelSkill3, true, false, (this.slChar.basePlayer.skillPoint > 0) ? true : false);
		this.listSkillUi[3].Init(this.slChar.player.valueSkillPassive[0].spr, this.slChar.player.valueSkillPassive[0].nameSkill, this.GetStringSkill(this.slChar.player, this.slChar.basePlayer, 0, false), this.slChar.basePlayer.levelPassiveSkill1, false, false, false);
		// The second passive row stays locked until levelAwakenChar is above 0.
		this.listSkillUi[4].Init(this.slChar.player.valueSkillPassive[1].spr, this.slChar.player.valueSkillPassive[1].nameSkill, this.GetStringSkill(this.slChar.player, this.slChar.basePlayer, 1, false), this.slChar.basePlayer.levelPassiveSkill2, false, (this.slChar.basePlayer.levelAwakenChar > 0) ? false : true, false);
	}

	/// <summary>
	/// Index of the open row. Init replaces this starting value with 10, meaning no row is open.
	/// </summary>
	public int indexShow = 6;

	public SelectChar slChar;

	public int indexShoww;

	public SkillUI[] listSkillUi;

	public Text skillpointText;

	public InfoSkill infoskill;

	/// <summary>
	/// Height of one row, used for every slot and box position.
	/// </summary>
	public int sizeUiH;

	/// <summary>
	/// Fixed x position shared by all rows and the detail box.
	/// </summary>
	public int sizeUIW;

	/// <summary>
	/// Height the rows below the open one move down by; halved for max-level or passive boxes.
	/// </summary>
	public int sizeInfo;

	public int lastindexshow;

	/// <summary>
	/// Set by the ShowSkill methods and kept set by Update until the rows settle.
	/// </summary>
	private bool isMove;

	/// <summary>
	/// Set when the open box shows one level only, which halves the space made below it.
	/// </summary>
	private bool ismax;
}
