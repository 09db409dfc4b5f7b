/*
 * Shared base for the store shelves. A subclass entry point picks one product, RotateProduct
 * highlights it, ShowProductInfo writes its name and description into the info panel, and
 * ChangeButtonBuyMethod points the panel's buy button at a purchase-manager method by name.
 * RotateProduct does nothing while ScrollInput.Dragging is set.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ObjectRotator : MonoBehaviour
{
    /// <summary>
    /// Indexed by the same slot numbers as purchaseProductManager.ProductList, so both lists must
    /// be in the same order.
    /// </summary>
    public List<Transform> products;
    public PurchaseProductManager purchaseProductManager;
    public Transform info;

    // Use this for initialization
    void Start()
    {

    }

    protected virtual void RotateProduct(Transform pTargetProduct, int pIndex, PlayerPrefsKeys pPlayerPrefsKeys)
    {
        if (!ScrollInput.Dragging)
        {
            StopAllProducts();

            // Spins at 2 radians per second about the y axis in the negative direction; the
            // product needs a Rigidbody.
            pTargetProduct.rigidbody.angularVelocity = new Vector3(0, -2, 0);


            ShowProductInfo(pIndex, pPlayerPrefsKeys);
        }
    }

    protected virtual void ShowProductInfo(int pIndex, PlayerPrefsKeys pPlayerPrefsKeys)
    {
        info.FindChild("ProductNameText").GetComponent<SpriteText>().Text = purchaseProductManager.ProductList[pIndex].Name;
        info.FindChild("ProductDescriptionText").GetComponent<SpriteText>().Text = purchaseProductManager.ProductList[pIndex].Descrption;

        if (ShouldShowBuyButton(pIndex, pPlayerPrefsKeys))
        {
            Globals.Instance().ToggleChildren(true, info.FindChild("ButtonBuy").transform);
        }
        else
        {
            Globals.Instance().ToggleChildren(false, info.FindChild("ButtonBuy").transform);
        }

    }

    protected virtual bool ShouldShowBuyButton(int pIndex, PlayerPrefsKeys pPlayerPrefsKeys)
    {
        // For the CoinsLeft key the stored list is not consulted and the button is always shown.
        if (pPlayerPrefsKeys.Equals(PlayerPrefsKeys.CoinsLeft))
            return true;

        // Looks up the product's own Index field, not the list position pIndex.
        return !ProductsManager.Instance.HasIndex(purchaseProductManager.ProductList[pIndex].Index, pPlayerPrefsKeys);
    }

    protected void ChangeButtonBuyMethod(string pProductName, int pIndex)
    {
        info.FindChild("ButtonBuy").GetComponent<UIButton>().scriptWithMethodToInvoke = purchaseProductManager;
        info.FindChild("ButtonBuy").GetComponent<UIButton>().methodToInvoke = "ChangeTo" + pProductName + pIndex.ToString(); 
    }

    protected void ChangeButtonBuyMethod(string pProductName, int pIndex, PurchaseProductManager pPurchaseProductManager)
    {
        info.FindChild("ButtonBuy").GetComponent<UIButton>().scriptWithMethodToInvoke = pPurchaseProductManager;
        info.FindChild("ButtonBuy").GetComponent<UIButton>().methodToInvoke = "ChangeTo" + pProductName + pIndex.ToString();
    }

    public virtual void StopAllProducts()
    {
        foreach (Transform product in products)
        {
            product.rigidbody.angularVelocity = new Vector3(0, 0, 0);
        }
    }


}
