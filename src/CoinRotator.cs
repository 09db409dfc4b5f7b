/*
 * Shows coin offers by making only the chosen product's children visible instead of spinning a
 * rigidbody. It reuses the base info panel with the CoinsLeft key, for which the buy button is
 * always shown.
 */
using UnityEngine;

public class CoinRotator : ObjectRotator
{
    void Start()
    {
        // Hides every coin at scene start, so none is visible until a RotateCoin method runs.
        StopAllProducts();
    }

    protected override void RotateProduct(Transform pTargetProduct, int pIndex, PlayerPrefsKeys pPlayerPrefsKeys)
    {
        if (!ScrollInput.Dragging)
        {
            StopAllProducts();

            // StopAllProducts here hides all coins first, so only the target's children end up
            // shown.
            Globals.Instance().ToggleChildren(true, pTargetProduct);

            ShowProductInfo(pIndex, pPlayerPrefsKeys);
        }
    }

    public override void StopAllProducts()
    {
        foreach (Transform product in products)
        {
            Globals.Instance().ToggleChildren(false, product);
        }
    }

    #region CoinRotators

    public void RotateCoin0()
    {
        RotateProduct(products[0], 0, PlayerPrefsKeys.CoinsLeft);
        ChangeButtonBuyMethod("Coin", 0);
    }

    public void RotateCoin1()
    {
        RotateProduct(products[1], 1, PlayerPrefsKeys.CoinsLeft);
        ChangeButtonBuyMethod("Coin", 1);
    }

    public void RotateCoin2()
    {
        RotateProduct(products[2], 2, PlayerPrefsKeys.CoinsLeft);
        ChangeButtonBuyMethod("Coin", 2);
    }

    public void RotateCoin3()
    {
        RotateProduct(products[3], 3, PlayerPrefsKeys.CoinsLeft);
        ChangeButtonBuyMethod("Coin", 3);
    }

    public void RotateCoin4()
    {
        RotateProduct(products[4], 4, PlayerPrefsKeys.CoinsLeft);
        ChangeButtonBuyMethod("Coin", 4);
    }



    #endregion








}
