/*
 * Forwards billing events to a listener component taken from IAPListenerObject. Start initializes
 * the purchase facade and then tells the listener, each private handler passes its message on, and
 * quitting stops the facade.
 */
using UnityEngine;

public class InAppPurchase : MonoBehaviour {
    public GameObject IAPListenerObject;
    private IInAppPurchaseListener IAPListener;
    private void Start() {
        // The component is looked up by interface type; the as-cast gives null if no such
        // component exists.
        IAPListener = IAPListenerObject.GetComponent(typeof(IInAppPurchaseListener)) as IInAppPurchaseListener;
        
        InAppPurchaseFacade.Instance.Init();
        IAPListener.OnIAPInitialized();
    }
	
    private void OnBillingSupported(string message) {  
        IAPListener.OnBillingSupported(message);
    }
    
    private void OnPurchasedItem(string item) {  
        IAPListener.OnPurchasedItem(item);
    }

    private void OnPurchaseCanceled(string item) {
        IAPListener.OnPurchaseCanceledItem(item);
    }

    private void OnApplicationQuit() {
        InAppPurchaseFacade.Instance.Stop();
    }
}
