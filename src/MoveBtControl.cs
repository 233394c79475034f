/*
 * Declares a static Instance, two transforms and a move flag, with no behaviour.
 */
using UnityEngine;

public class MoveBtControl : MonoBehaviour {
	public static MoveBtControl Instance;
	public Transform main,chil;
	bool ismove;
}
