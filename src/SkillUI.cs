/*
 * Fills one skill row's icon, name, description, level label and button. Active skills show Max at
 * level 2 or above, otherwise an Upgrade button whose sprite shows if a point is available.
 * Passive skills show Lock with an Awaken button, or Max.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillUI : MonoBehaviour
{
	public void Init(Sprite spr, string name, string des, int level, bool isActive, bool isLock, bool canUpgrade)
	{
		this.Ava.sprite = spr;
		this.nameText.text = name;
		this.desText.text = des;
		if (isActive)
		{
			if (level >= 2)
			{
				this.levelText.text = "Max";
				this.imgBt.sprite = this.spr[1];
				this.txtBt.text = "Max";
				return;
			}
			if (canUpgrade)
			{
				this.imgBt.sprite = this.spr[0];
				this.txtBt.text = "Upgrade";
			}
			else
			{
				this.imgBt.sprite = this.spr[1];
				this.txtBt.text = "Upgrade";
			}
			// The stored level starts at 0, so level 0 is shown as "Lvl.1".
			this.levelText.text = "Lvl." + (level + 1);
			return;
		}
		else
		{
			if (isLock)
			{
				this.levelText.text = "Lock";
				// Locked rows need a third sprite in spr.
				this.imgBt.sprite = this.spr[2];
				this.txtBt.text = "Awaken";
				return;
			}
			this.levelText.text = "Max";
			this.imgBt.sprite = this.spr[1];
			this.txtBt.text = "Max";
			return;
		}
	}

	public Image Ava;

	public Text nameText;

	public Text desText;

	public Text levelText;

	public Image imgBt;

	public Text txtBt;

	public Sprite[] spr;
}
