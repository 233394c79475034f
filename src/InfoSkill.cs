/*
 * Stores the text for a skill tooltip and shows it through an Animator. Init and InitMax save the
 * strings (adding a "Lvl." prefix to levels), the position and the notOpen flag, then call Close,
 * which sets the "out" parameter. When OutMove runs, it clears "out" and, unless notOpen is set,
 * activates the tooltip, moves it and writes the stored text.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoSkill : MonoBehaviour
{
	private bool ismax, notOpen;
	public Text curL, curD, curC, nextL, nextD, nextC;
	public Animator anim;
	private string curLText, curDText, curCooldowntext, nextLeveltext, nextDamagetext, nextCooldowntext;
	private Vector3 pos;

	public void Init(string curLevel, string curDamage, string curCooldown, string nextLevel, string nextDamage, string nextCooldown, bool _notOpen, Vector3 _pos)
	{
		ismax = false;
		curLText = "Lvl." + curLevel;
		curDText = curDamage;
		curCooldowntext = curCooldown;
		nextLeveltext = "Lvl." + nextLevel;
		nextDamagetext = nextDamage;
		nextCooldowntext = nextCooldown;
		notOpen = _notOpen;
		pos = _pos;
		Close();
	}

	public void InitMax(string curLevel, string curDamage, string curCooldown, bool _notOpen, Vector3 _pos)
	{
		ismax = true;
		curLText = "Lvl." + curLevel;
		curDText = curDamage;
		curCooldowntext = curCooldown;
		notOpen = _notOpen;
		pos = _pos;
		Close();
	}

	public void Close()
	{
		anim.SetBool("out", true);
	}

	/// <summary>
	/// The text is applied here rather than in Init, so the labels change only once OutMove runs.
	/// In the max-level case only the current fields are written and the fadeinmax state is played.
	/// </summary>
	public void OutMove()
	{
		anim.SetBool("out", false);
		if (!notOpen)
		{
			gameObject.SetActive(true);
			transform.localPosition = pos;
			if (ismax)
			{
				anim.Play("fadeinmax", 0, 0f);
				curL.text = curLText;
				curD.text = curDText;
				curC.text = curCooldowntext;
			}
			else
			{
				anim.Play("fadein", 0, 0f);
				curL.text = curLText;
				curD.text = curDText;
				curC.text = curCooldowntext;
				nextL.text = nextLeveltext;
				nextD.text = nextDamagetext;
				nextC.text = nextCooldowntext;
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Setting notOpen makes any later OutMove hide the tooltip instead of showing it, until Init
	/// or InitMax resets the flag.
	/// </summary>
	public void ForceClose()
	{
		notOpen = true;
		gameObject.SetActive(false);
	}
}
