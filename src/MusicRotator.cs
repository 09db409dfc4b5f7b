/*
 * Previews music items by playing each product's first-child Animation once rather than spinning
 * it, and shows the info panel checked against MusicsUnlocked. Start loops every animation.
 * RotateProduct stops and rewinds all of them before playing the chosen one, and StopAllAnimations
 * also moves each first child back to a fixed x position.
 */
using UnityEngine;

public class MusicRotator : ObjectRotator
{
    void Start()
    {
        foreach (Transform product in products)
        {
            // Start has no null check, so every product needs a first child carrying an Animation
            // component, otherwise this throws.
            product.GetChild(0).GetComponent<Animation>().wrapMode = WrapMode.Loop;
        }
    }

    protected override void RotateProduct(Transform pTargetProduct, int pIndex, PlayerPrefsKeys pPlayerPrefsKeys)
    {
        if (!ScrollInput.Dragging)
        {
            StopAllAnimations();

            Animation anim = pTargetProduct.GetChild(0).GetComponent<Animation>();

            if (anim != null)
            {
                anim.Rewind();
                // The Loop mode set in Start is replaced here, so a selected item's animation
                // plays through once and stops.
                anim.wrapMode = WrapMode.Once;
                anim.Play();
            }

            ShowProductInfo(pIndex, pPlayerPrefsKeys);
        }
    }

    /// <summary>
    /// Called before every selection; it resets the first child of each product in products, not
    /// only the one that was playing.
    /// </summary>
    void StopAllAnimations()
    {
        foreach (Transform product in products)
        {
            Animation anim = product.GetChild(0).GetComponent<Animation>();

            //seems to be necessary to keep the position the same
            product.GetChild(0).position = new Vector3(0.006548862f, product.GetChild(0).position.y, product.GetChild(0).position.z);

            if (anim != null)
            {
                anim.Rewind(); //weird bug when playing in android: if you play one of the animations and then change another, this first will move from the position again and go back to initial position.
                anim.Stop();
            }


        }
    }

    #region MusicRotators

    public void RotateMusic0()
    {
        RotateProduct(products[0], 0, PlayerPrefsKeys.MusicsUnlocked);
        ChangeButtonBuyMethod("Music", 0);
    }

    public void RotateMusic1()
    {
        RotateProduct(products[1], 1, PlayerPrefsKeys.MusicsUnlocked);
        ChangeButtonBuyMethod("Music", 1);

        // Reads products[1]'s rigidbody, which nothing in this class sets, so products[1] needs a
        // Rigidbody for this log line not to throw.
        Debug.Log(products[1].rigidbody.angularVelocity.y);
    }

    public void RotateMusic2()
    {
        RotateProduct(products[2], 2, PlayerPrefsKeys.MusicsUnlocked);
        ChangeButtonBuyMethod("Music", 2);
    }

    public void RotateMusic3()
    {
        RotateProduct(products[3], 3, PlayerPrefsKeys.MusicsUnlocked);
        ChangeButtonBuyMethod("Music", 3);
    }

    public void RotateMusic4()
    {
        RotateProduct(products[4], 4, PlayerPrefsKeys.MusicsUnlocked);
        ChangeButtonBuyMethod("Music", 4);
    }

    public void RotateMusic5()
    {
        RotateProduct(products[5], 5, PlayerPrefsKeys.MusicsUnlocked);
        ChangeButtonBuyMethod("Music", 5);
    }

    public void RotateMusic6()
    {
        RotateProduct(products[6], 6, PlayerPrefsKeys.MusicsUnlocked);
        ChangeButtonBuyMethod("Music", 6);
    }

    public void RotateMusic7()
    {
        RotateProduct(products[7], 7, PlayerPrefsKeys.MusicsUnlocked);
        ChangeButtonBuyMethod("Music", 7);
    }

    public void RotateMusic8()
    {
        RotateProduct(products[8], 8, PlayerPrefsKeys.MusicsUnlocked);
        ChangeButtonBuyMethod("Music", 8);
    }

    public void RotateMusic9()
    {
        RotateProduct(products[9], 9, PlayerPrefsKeys.MusicsUnlocked);
        // The last slot reads products[9] and ProductList[9], so both need ten entries.
        ChangeButtonBuyMethod("Music", 9);
    }

    #endregion



}
