using UnityEngine;

/// <summary>
/// The revive offer shown on the first loss. Taking it is CanvasUi.HS, which hides this and
/// restores the time scale once the ad has finished.
/// </summary>
public class hsControl : MonoBehaviour
{
    public void Init()
    {
        gameObject.SetActive(true);
        // Play is frozen while the offer is open.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Declines the offer: the loss goes on to the lose screen, with play still frozen so nothing
    /// in the level can call Lose again.
    /// </summary>
    public void CloseBt()
    {
        gameObject.SetActive(false);
        GameManager.Instance.canvasUi.Lose();
    }
}
