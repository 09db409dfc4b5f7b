// Plain stand-in for the native billing service: records each request and answers it unpaid
// (OnPurchaseCanceled) unless a test's own code has set AnswerPaid.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InAppPurchaseFacade {
    public static readonly InAppPurchaseFacade Instance = new InAppPurchaseFacade();

    // Only a test sets this, in code. False: every purchase is canceled.
    public static bool AnswerPaid { get; set; }

    public readonly List<string> Requests = new List<string>();
    public bool Running { get; private set; }

    public void Init() { Running = true; }
    public void Stop() { Running = false; }

    public void RequestPurchase(string sku) {
        Requests.Add(sku);
        string answer = AnswerPaid ? "OnPurchasedItem" : "OnPurchaseCanceled";
        // The answer goes to every object holding the game's InAppPurchase script, as the plugin does.
        foreach (GameObject go in Host.Objects.ToList())
            if (go.GetComponents<Component>().Any(c => c != null && c.GetType().Name == "InAppPurchase"))
                go.SendMessage(answer, sku);
    }
}
