/*
 * Keeps the player's unlocked and activated goods as PlayerPrefs strings of space-separated
 * integer indexes, one string per PlayerPrefsKeys value. Read, add, remove and toggle operations
 * work on them through a lazily created shared instance. Each operation reloads the string with
 * GetGoodsIndexList and, when it changes the list, rewrites the whole string and saves.
 * SetDefaultPlayerPrefsValues builds first-run lists that unlock every index without a priced
 * product, and Add1_2_0DeluxePackItems overwrites all lists with full ranges.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProductsManager
{

    static ProductsManager _instance;

    public ProductsManager()
    {
    }

    public static ProductsManager Instance
    {
        get
        {
            if (_instance == null)
            {

                // Created on first read; the setter is private and empty, so assignments to
                // Instance are ignored.
                _instance = new ProductsManager();
            }

            return _instance;
        }
        private set
        { }
    }


    public List<int> GetGoodsIndexList(PlayerPrefsKeys playerPrefsKey)
    {
        string indexString = PlayerPrefs.GetString(playerPrefsKey.ToString(), string.Empty);

        char[] delimiters = new char[] { ' ' };
        // A missing key gives an empty string, which splits into one empty token, and the trailing
        // space written by other methods leaves an empty last token. TryParse rejects both, so "0
        // 2 " yields [0, 2] and a missing key yields an empty list. Other non-numeric tokens are
        // dropped.
        string[] indexes = indexString.Split(delimiters);

        List<int> gameProductIndexes = new List<int>();

        foreach (string indexStr in indexes)
        {
            int index = 0;

            if (int.TryParse(indexStr, out index))
            {
                gameProductIndexes.Add(index);
            }
        }

        return gameProductIndexes;
    }

    string SetDefaultBallsList()
    {
        string defaultIndexString = string.Empty;

        // The list is rebuilt over 0 to ballMaterials.Length - 1, so stored indexes outside that
        // range are dropped. Example: with three materials, a ball product with Index 1 and Price
        // 50, and nothing stored yet, 0 and 2 are free and 1 is locked, giving "0 2 ".
        for (int i = 0; i < Materials.Instance.ballMaterials.Length; i++)
        {
            bool shouldBeLocked = false;
            foreach (Product ball in ProductJSONReader.Instance().Balls)
            {
                if (i == ball.Index && ball.Price != 0)
                {
                    shouldBeLocked = true;
                    break;
                }
            }

            // A priced index is kept only if it was already in BallsUnlocked, so earlier unlocks
            // are preserved.
            if (!shouldBeLocked || HasIndex(i, PlayerPrefsKeys.BallsUnlocked))
                defaultIndexString += i + " ";
        }

        PlayerPrefs.SetString(PlayerPrefsKeys.BallsUnlocked.ToString(), defaultIndexString);

        // The activated list is seeded only when empty, so an existing selection is not replaced.
        if (PlayerPrefs.GetString(PlayerPrefsKeys.BallsActivated.ToString(), string.Empty).Equals(string.Empty))
            PlayerPrefs.SetString(PlayerPrefsKeys.BallsActivated.ToString(), defaultIndexString);

        PlayerPrefs.Save();

        return defaultIndexString;
    }

    string SetDefaultPinsList()
    {
        string defaultIndexString = string.Empty;

        for (int i = 0; i < PinsManager.pinMaterialsArraySize; i++)
        {
            bool shouldBeLocked = false;
            foreach (Product pin in ProductJSONReader.Instance().Pins)
            {
                if (i == pin.Index && pin.Price != 0)
                {
                    shouldBeLocked = true;
                    break;
                }
            }

            if (!shouldBeLocked || HasIndex(i, PlayerPrefsKeys.PinsUnlocked))
                defaultIndexString += i + " ";
        }

        PlayerPrefs.SetString(PlayerPrefsKeys.PinsUnlocked.ToString(), defaultIndexString);

        if (PlayerPrefs.GetString(PlayerPrefsKeys.PinsActivated.ToString(), string.Empty).Equals(string.Empty))
            PlayerPrefs.SetString(PlayerPrefsKeys.PinsActivated.ToString(), defaultIndexString);


        PlayerPrefs.Save();

        return defaultIndexString;
    }

    string SetDefaultStagesList()
    {
        string defaultIndexString = string.Empty;

        // Stages use a fixed range of two indexes and the StagesActive key rather than a material
        // count; musics below use a fixed eight.
        for (int i = 0; i < 2; i++)
        {
            bool shouldBeLocked = false;
            foreach (Product stage in ProductJSONReader.Instance().Stages)
            {
                if (i == stage.Index && stage.Price != 0)
                {
                    shouldBeLocked = true;
                    break;
                }
            }

            if (!shouldBeLocked || HasIndex(i, PlayerPrefsKeys.StagesUnlocked))
                defaultIndexString += i + " ";
        }

        PlayerPrefs.SetString(PlayerPrefsKeys.StagesUnlocked.ToString(), defaultIndexString);

        if (PlayerPrefs.GetString(PlayerPrefsKeys.StagesActive.ToString(), string.Empty).Equals(string.Empty))
            PlayerPrefs.SetString(PlayerPrefsKeys.StagesActive.ToString(), defaultIndexString);

        PlayerPrefs.Save();

        return defaultIndexString;
    }

    string SetDefaultMusicsList()
    {
        string defaultIndexString = string.Empty;

        for (int i = 0; i < 8; i++)
        {
            bool shouldBeLocked = false;
            foreach (Product music in ProductJSONReader.Instance().Musics)
            {
                if (i == music.Index && music.Price != 0)
                {
                    shouldBeLocked = true;
                    break;
                }
            }

            if (!shouldBeLocked || HasIndex(i, PlayerPrefsKeys.MusicsUnlocked))
                defaultIndexString += i + " ";
        }

        PlayerPrefs.SetString(PlayerPrefsKeys.MusicsUnlocked.ToString(), defaultIndexString);

        if (PlayerPrefs.GetString(PlayerPrefsKeys.MusicsActivated.ToString(), string.Empty).Equals(string.Empty))
            PlayerPrefs.SetString(PlayerPrefsKeys.MusicsActivated.ToString(), defaultIndexString);

        PlayerPrefs.Save();

        return defaultIndexString;
    }

    public bool HasIndex(int pValue, PlayerPrefsKeys pPlayerPrefsKeys)
    {
        List<int> gameGoodsIndexList = GetGoodsIndexList(pPlayerPrefsKeys);

        foreach (int index in gameGoodsIndexList)
        {
            if (pValue == index)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Toggles the product.
    /// </summary>
    /// <returns>True if it has been added, false if it has been removed.</returns>
    /// <param name="pProduct">P product.</param>
    public bool ToggleProduct(Product pProduct, PlayerPrefsKeys pPlayerPrefsKeys)
    {
        bool shouldBeRemoved = HasIndex(pProduct.Index, pPlayerPrefsKeys);

        if (shouldBeRemoved)
        {
            // RemoveIndex refuses when the list has one entry or fewer, so the last remaining
            // index stays and this returns true, as if it had been added.
            return !RemoveIndex(pProduct.Index, pPlayerPrefsKeys);
        }
        else
        {
            AddIndex(pProduct.Index, pPlayerPrefsKeys);
            return true;
        }

    }

    public void Add1_2_0DeluxePackItems()
    {
        // Each call returns "0 1 ... n-1 " for its count, so the lists below are overwritten, not
        // merged, and indexes at or above those counts are lost.
        string ballIndexes = AddAllProducts(Defaults.NumberOfBallsIn1_2_0);
        string pinIndexes = AddAllProducts(Defaults.NumberOfPinsIn1_2_0);
        string stageIndexes = AddAllProducts(Defaults.NumberOfStagesIn1_2_0);
        string musicIndexes = AddAllProducts(Defaults.NumberOfMusicsIn1_2_0);

        PlayerPrefs.SetString(PlayerPrefsKeys.BallsUnlocked.ToString(), ballIndexes);
        PlayerPrefs.SetString(PlayerPrefsKeys.BallsActivated.ToString(), ballIndexes);

        PlayerPrefs.SetString(PlayerPrefsKeys.PinsUnlocked.ToString(), pinIndexes);
        PlayerPrefs.SetString(PlayerPrefsKeys.PinsActivated.ToString(), pinIndexes);

        PlayerPrefs.SetString(PlayerPrefsKeys.MusicsUnlocked.ToString(), musicIndexes);
        PlayerPrefs.SetString(PlayerPrefsKeys.MusicsActivated.ToString(), musicIndexes);

        PlayerPrefs.SetString(PlayerPrefsKeys.StagesUnlocked.ToString(), stageIndexes);
        PlayerPrefs.SetString(PlayerPrefsKeys.StagesActive.ToString(), stageIndexes);

        PlayerPrefs.SetInt(PlayerPrefsKeys.HasBumperMode.ToString(), 1);
        PlayerPrefs.SetInt(PlayerPrefsKeys.HasDeluxePack.ToString(), 1);

        PlayerPrefs.Save();
    }

    string AddAllProducts(int pTotalProducts)
    {
        string indexesStr = string.Empty;

        for (int i = 0; i < pTotalProducts; i++)
        {
            // For 3 this builds "0 1 2 "; a count of 0 or less gives an empty string.
            indexesStr += i + " ";
        }

        return indexesStr;
    }



    public bool RemoveIndex(int pIndex, PlayerPrefsKeys pPlayerPrefsKeys)
    {
        List<int> gameGoodsIndexList = ProductsManager.Instance.GetGoodsIndexList(pPlayerPrefsKeys);

        // With one entry or none, nothing is written and false is returned. Otherwise every
        // occurrence of pIndex is dropped and true is returned, even when pIndex was not in the
        // list.
        if (gameGoodsIndexList.Count > 1)
        {
            string output = string.Empty;
            for (int i = 0; i < gameGoodsIndexList.Count; i++)
            {
                if (gameGoodsIndexList[i] != pIndex)
                {
                    output += gameGoodsIndexList[i] + " ";
                }
            }

            PlayerPrefs.SetString(pPlayerPrefsKeys.ToString(), output);
            PlayerPrefs.Save();
            return true;
        }

        return false;
    }

    public void AddIndex(int pIndex, PlayerPrefsKeys pPlayerPrefsKeys)
    {
        List<int> gameGoodsIndexList = ProductsManager.Instance.GetGoodsIndexList(pPlayerPrefsKeys);


        bool indexAdded = false;
        string output = string.Empty;

        // Inserts pIndex before the first larger entry, assuming the stored list is ascending. For
        // "0 2 5 " and pIndex 3, 0 and 2 are copied, then 5 is larger so "3 " goes first, giving
        // "0 2 3 5 ". For pIndex 7 nothing is larger and the last entry is smaller, so 7 is
        // appended. An empty list is written as the bare number with no trailing space.
        if (gameGoodsIndexList.Count > 0)
        {
            for (int i = 0; i < gameGoodsIndexList.Count; i++)
            {
                // There is no presence check: adding 2 to "0 2 5 " gives "0 2 2 5 ". ToggleProduct
                // tests HasIndex before calling this.
                if (gameGoodsIndexList[i] > pIndex && !indexAdded)
                {
                    output += pIndex + " ";
                    indexAdded = true;
                }

                output += gameGoodsIndexList[i] + " ";

                if (gameGoodsIndexList[i] < pIndex && i == gameGoodsIndexList.Count - 1)
                {
                    output += pIndex + " "; //if it is the end of the list, and the last item is lower than the index to add, we shall just add it at the end.
                }
            }
        }
        else
            output += pIndex;

        Debug.Log("output to be saved on " + pPlayerPrefsKeys.ToString() + ": " + output);

        PlayerPrefs.SetString(pPlayerPrefsKeys.ToString(), output);
        PlayerPrefs.Save();
    }

    public void SetDefaultPlayerPrefsValues()
    {
        // Runs the four default builders once behind the FirstTimePlaying1_2 flag, which is set
        // only after all of them have saved.
        if (PlayerPrefs.GetInt(PlayerPrefsKeys.FirstTimePlaying1_2.ToString(), 0) == 0)
        {
            SetDefaultBallsList();
            SetDefaultPinsList();
            SetDefaultStagesList();
            SetDefaultMusicsList();

            PlayerPrefs.SetInt(PlayerPrefsKeys.FirstTimePlaying1_2.ToString(), 1);
            PlayerPrefs.Save();
        }


        if (PlayerPrefs.GetInt(PlayerPrefsKeys.FirstTimeSeeingTutorial.ToString(), 0) == 0)
        {
            // Separately from the lists, the first run also requests the full tutorial through a
            // static flag.
            Globals.ShouldShowFullTutorial = true;
            PlayerPrefs.SetInt(PlayerPrefsKeys.FirstTimeSeeingTutorial.ToString(), 1);
            PlayerPrefs.Save();
        }

    }
}
