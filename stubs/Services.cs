// Stand-ins for outside services: MyIAP, the store's billing (it answers unpaid: nothing is ever
// granted), and OtherAppManager, the cross-promotion service (no other app offered).
using System.Collections.Generic;
using UnityEngine;

public class MyIAP
{
    public static MyIAP instance = new MyIAP();

    /// <summary> The products the store lists, with their localized prices. </summary>
    public Dictionary<string, string> prices = new Dictionary<string, string>();

    public string GetLocalizedPriceString(string id) => prices.TryGetValue(id, out string price) ? price : string.Empty;

    public void Buy(string id) => Debug.Log("Purchase of " + id + " not paid");
}

public class OtherAppManager
{
    public static OtherAppManager instance = new OtherAppManager();

    public bool enable;
}
