using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// Analytics: logs named events through Firebase. Kept across scene loads, so the menu and the
/// levels reach the same object.
/// </summary>
public class GaFbChecking : MonoBehaviour
{
    public static GaFbChecking Instance;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Instance = this;
    }

    public void LogEventFBase(string nameEvent)
    {
        FirebaseAnalytics.LogEvent(nameEvent);
    }
}
