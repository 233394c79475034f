using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys the gem packs from the app store. Gems are added only when the store reports the product
/// paid; the amounts match the packs ShopControl.OpenGem shows.
/// </summary>
public class IapControl : MonoBehaviour
{
    public static IapControl Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void BuyProductID(string productId)
    {
        AppStore.Buy(productId, OnPurchased, OnFailed);
    }

    void OnPurchased(string productId)
    {
        switch (productId)
        {
            case "gem1":
                MainMenuControl.Instance.Gem += 500;
                break;
            case "gem2":
                MainMenuControl.Instance.Gem += 1200;
                break;
            case "gem3":
                MainMenuControl.Instance.Gem += 2500;
                break;
            case "gem4":
                MainMenuControl.Instance.Gem += 6500;
                break;
        }
    }

    void OnFailed(string productId)
    {
        Debug.Log("Purchase failed: " + productId);
    }
}
