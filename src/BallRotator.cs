/// <summary>
/// Gives the store's ball shelf one public, parameterless entry point per slot, from 0 to 59, and
/// each does the same two things with its own fixed number. It hands the slot's transform to the
/// inherited RotateProduct. Unless the shop list is being dragged, that method stops every ball,
/// spins the chosen one about its vertical axis and fills the info panel from the matching
/// purchase-manager entry, checking the buy button against the BallsUnlocked list. The entry point
/// then points the buy button at a ChangeToBall method with the same number, so spin, info text and
/// button target refer to one slot.
/// </summary>
public class BallRotator : ObjectRotator
{
    #region BallRotators

    /// <summary>
    /// Slot 0 traced: products[0] starts spinning and the panel shows ProductList[0]'s name and
    /// description. The buy button stays visible only if ProductList[0].Index is missing from the
    /// stored BallsUnlocked string, and its target becomes ChangeToBall0.
    /// </summary>
    public void RotateBall0()
    {
        // BallRotator does not override RotateProduct, so balls get the rigidbody spin of the base
        // class rather than the child toggling used for coins or the animation used for music.
        // BallsUnlocked is the key whose space-separated list decides whether the buy button
        // shows.
        RotateProduct(products[0], 0, PlayerPrefsKeys.BallsUnlocked);
        // The button target is built as "ChangeTo" + "Ball" + 0, giving ChangeToBall0. Only that
        // string is stored, so the purchase manager must expose a method with exactly that name.
        ChangeButtonBuyMethod("Ball", 0);
    }

    /// <summary>
    /// The slot number appears in the body three times, so products, the purchase manager's
    /// ProductList and the ChangeToBall methods must all be in the same order; products[1] is shown
    /// with ProductList[1]'s text.
    /// </summary>
    public void RotateBall1()
    {
        RotateProduct(products[1], 1, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 1);
    }

    public void RotateBall2()
    {
        RotateProduct(products[2], 2, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 2);
    }

    public void RotateBall3()
    {
        RotateProduct(products[3], 3, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 3);
    }

    /// <summary>
    /// While ScrollInput.Dragging is set, RotateProduct skips its whole body, so the spin and the
    /// info panel stay as they were.
    /// </summary>
    public void RotateBall4()
    {
        RotateProduct(products[4], 4, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 4);
    }

    public void RotateBall5()
    {
        RotateProduct(products[5], 5, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 5);
    }

    public void RotateBall6()
    {
        RotateProduct(products[6], 6, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 6);
    }

    public void RotateBall7()
    {
        RotateProduct(products[7], 7, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 7);
    }

    public void RotateBall8()
    {
        RotateProduct(products[8], 8, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 8);
    }

    public void RotateBall9()
    {
        RotateProduct(products[9], 9, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 9);
    }

    /// <summary>
    /// From slot 10 on, the number in the target name has two digits, so this call stores
    /// ChangeToBall10.
    /// </summary>
    public void RotateBall10()
    {
        // Only one ball spins at a time: the base RotateProduct zeroes the angular velocity of
        // every entry in products before setting this one to (0, -2, 0).
        RotateProduct(products[10], 10, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 10);
    }

    public void RotateBall11()
    {
        RotateProduct(products[11], 11, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 11);
    }

    public void RotateBall12()
    {
        RotateProduct(products[12], 12, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 12);
    }

    public void RotateBall13()
    {
        RotateProduct(products[13], 13, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 13);
    }

    public void RotateBall14()
    {
        RotateProduct(products[14], 14, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 14);
    }

    public void RotateBall15()
    {
        RotateProduct(products[15], 15, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 15);
    }

    public void RotateBall16()
    {
        RotateProduct(products[16], 16, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 16);
    }

    public void RotateBall17()
    {
        RotateProduct(products[17], 17, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 17);
    }

    public void RotateBall18()
    {
        RotateProduct(products[18], 18, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 18);
    }

    public void RotateBall19()
    {
        RotateProduct(products[19], 19, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 19);
    }

    /// <summary>
    /// The info index is a list position. Whether the buy button shows depends on
    /// ProductList[20].Index, which need not equal 20, being looked up in BallsUnlocked.
    /// </summary>
    public void RotateBall20()
    {
        RotateProduct(products[20], 20, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 20);
    }

    public void RotateBall21()
    {
        RotateProduct(products[21], 21, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 21);
    }

    public void RotateBall22()
    {
        RotateProduct(products[22], 22, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 22);
    }

    public void RotateBall23()
    {
        RotateProduct(products[23], 23, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 23);
    }

    public void RotateBall24()
    {
        RotateProduct(products[24], 24, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 24);
    }

    public void RotateBall25()
    {
        RotateProduct(products[25], 25, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 25);
    }

    public void RotateBall26()
    {
        RotateProduct(products[26], 26, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 26);
    }

    public void RotateBall27()
    {
        RotateProduct(products[27], 27, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 27);
    }

    public void RotateBall28()
    {
        RotateProduct(products[28], 28, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 28);
    }

    /// <summary>
    /// Which slots start unlocked is decided by ProductsManager, which leaves priced indexes out of
    /// BallsUnlocked; these methods only read that list.
    /// </summary>
    public void RotateBall29()
    {
        RotateProduct(products[29], 29, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 29);
    }

    public void RotateBall30()
    {
        RotateProduct(products[30], 30, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 30);
    }

    public void RotateBall31()
    {
        RotateProduct(products[31], 31, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 31);
    }

    public void RotateBall32()
    {
        RotateProduct(products[32], 32, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 32);
    }

    public void RotateBall33()
    {
        RotateProduct(products[33], 33, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 33);
    }

    public void RotateBall34()
    {
        RotateProduct(products[34], 34, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 34);
    }

    public void RotateBall35()
    {
        RotateProduct(products[35], 35, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 35);
    }

    public void RotateBall36()
    {
        RotateProduct(products[36], 36, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 36);
    }

    public void RotateBall37()
    {
        RotateProduct(products[37], 37, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 37);
    }

    public void RotateBall38()
    {
        RotateProduct(products[38], 38, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 38);
    }

    /// <summary>
    /// BallRotator has no Start of its own and the base Start is empty, so no ball is stopped until
    /// one of these methods runs.
    /// </summary>
    public void RotateBall39()
    {
        RotateProduct(products[39], 39, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 39);
    }

    public void RotateBall40()
    {
        RotateProduct(products[40], 40, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 40);
    }

    public void RotateBall41()
    {
        RotateProduct(products[41], 41, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 41);
    }

    public void RotateBall42()
    {
        RotateProduct(products[42], 42, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 42);
    }

    public void RotateBall43()
    {
        RotateProduct(products[43], 43, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 43);
    }

    public void RotateBall44()
    {
        RotateProduct(products[44], 44, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 44);
    }

    public void RotateBall45()
    {
        RotateProduct(products[45], 45, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 45);
    }

    public void RotateBall46()
    {
        RotateProduct(products[46], 46, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 46);
    }

    public void RotateBall47()
    {
        RotateProduct(products[47], 47, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 47);
    }

    public void RotateBall48()
    {
        RotateProduct(products[48], 48, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 48);
    }

    public void RotateBall49()
    {
        RotateProduct(products[49], 49, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 49);
    }

    public void RotateBall50()
    {
        RotateProduct(products[50], 50, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 50);
    }

    public void RotateBall51()
    {
        RotateProduct(products[51], 51, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 51);
    }

    public void RotateBall52()
    {
        RotateProduct(products[52], 52, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 52);
    }

    public void RotateBall53()
    {
        RotateProduct(products[53], 53, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 53);
    }

    public void RotateBall54()
    {
        RotateProduct(products[54], 54, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 54);
    }

    public void RotateBall55()
    {
        RotateProduct(products[55], 55, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 55);
    }

    public void RotateBall56()
    {
        RotateProduct(products[56], 56, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 56);
    }

    public void RotateBall57()
    {
        RotateProduct(products[57], 57, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 57);
    }

    /// <summary>
    /// The highest slot: products and ProductList each need at least 60 entries, otherwise the
    /// indexing throws.
    /// </summary>
    public void RotateBall58()
    {
        // HasIndex re-reads and re-parses the BallsUnlocked string on every call, so the buy
        // button reflects the stored list as it is at this moment.
        RotateProduct(products[58], 58, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 58);
    }

    public void RotateBall59()
    {
        RotateProduct(products[59], 59, PlayerPrefsKeys.BallsUnlocked);
        ChangeButtonBuyMethod("Ball", 59);
    }

    #endregion
}
