/*
 * ChangePos stores a target and plays fadeout; change plays fadein and moves the rect there.
 */
using UnityEngine;

public class arrowToolBar : MonoBehaviour
{
	Vector3 pos;
	public RectTransform rect;
	public Animator anim;
	public void ChangePos(Vector3 p)
	{
		pos = p;
		anim.Play("fadeout");
	}

	public void change()
	{
		anim.Play("fadein", 0, 0);
		rect.localPosition = pos;
	}
}
