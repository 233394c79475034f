/*
 * Relays a received method name to Par through SendMessage.
 */
using UnityEngine;

public class SendMessagePar : MonoBehaviour {
	public GameObject Par;
	void Send (string fun) {
		Par.SendMessage (fun);
	}
}
