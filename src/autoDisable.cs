using UnityEngine;

public class autoDisable : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Start runs once per object, so a reactivated object is not disabled again after two
        // seconds.
        Invoke("des", 2);
    }
    void des()
    {
        this.gameObject.SetActive(false);
    }
}
