using UnityEngine;

public class IAPBuy : MonoBehaviour
{
    AppodealADS ap;
    void Awake()
    {
        // Needs an AppodealADS in the scene at Awake, or ap is null.
        ap = FindObjectOfType<AppodealADS>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnBuy() { 
    ap.DisableAds();
    }
}
