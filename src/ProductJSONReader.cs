/*
 * A lazily created single instance loads six JSON files from Resources and turns every entry into
 * a Product. Each Product is filed into one of six arrays chosen by the entry's own "category"
 * value. All loading and parsing happens inside the first Instance() call. LoadJSON reads every
 * file first and then runs CreateProducts once per file. Each array is allocated on the first
 * entry that lands in it, with a fixed size.
 */
using UnityEngine;
using LitJson; 
using System.Collections.Generic;

public class ProductJSONReader
{
	/// <summary>
	/// These are compared against each entry's "category" string, not against file or key names.
	/// Those can differ, as "music" does from "musics"; only coinsCategory is used in both roles.
	/// </summary>
	public const string ballCategory = "ball";
	public const string pinCategory = "pin";
	public const string stageCategory = "stage";
	public const string coinsCategory = "coins";
	public const string musicsCategory = "music";
	public const string utilsCategory = "util";

	JsonData jsonBalls;
	JsonData jsonPins;
	JsonData jsonStages;
	JsonData jsonMusics;
	JsonData jsonCoins;
	JsonData jsonUtils;

	/// <summary>
	/// This holds only the entry currently being built inside the CreateProducts loop.
	/// </summary>
	Product _tempProduct;
	static Dictionary<string, int> br;

	private ProductJSONReader()
	{
		LoadJSON();
	}

	private static ProductJSONReader _instance = null;

	public Product[] Balls { get; private set; }
	public Product[] Pins { get; private set; }
	public Product[] Stages { get; private set; }
	public Product[] Coins { get; private set; }
	public Product[] Musics { get; private set; }
	public Product[] Utils { get; private set; }

	/// <summary>
	/// The first call does all file reading and parsing synchronously; later calls return the
	/// arrays already built.
	/// </summary>
	public static ProductJSONReader Instance()
	{
		if (_instance == null)
		{
			_instance = new ProductJSONReader();   
		}
		return _instance;
	}

	/// <summary>
	/// Each CreateProducts call reads the array stored under the same name the file was loaded by.
	/// For example, the "balls" file must contain a top-level "balls" array.
	/// </summary>
	void LoadJSON()
	{
		jsonBalls = LoadFiles("balls");
		jsonPins = LoadFiles("pins");
		jsonMusics = LoadFiles("musics");
		jsonStages= LoadFiles("stages");
		jsonCoins = LoadFiles(coinsCategory);
		jsonUtils = LoadFiles("utils");

		CreateProducts("balls", jsonBalls);
		CreateProducts("pins", jsonPins);
		CreateProducts("stages", jsonStages);
		CreateProducts("musics", jsonMusics);  
		CreateProducts(coinsCategory, jsonCoins); 
		CreateProducts("utils", jsonUtils); 
	}
	
	JsonData LoadFiles(string pFilename)
	{
		try
		{ 
			Debug.Log(pFilename);
			// The path is relative to a Resources folder and has no extension. A missing asset or
			// malformed JSON throws here and is handled by the catch.
			TextAsset txt = (TextAsset)Resources.Load("IAPs/" + pFilename, typeof(TextAsset)); 
			return JsonMapper.ToObject(txt.text);
		}

		catch
		{	
			Debug.LogWarning (pFilename+".json was not found: falling back to default");
		}
		
		// This line is reached only through the catch, so an unreadable file yields null.
		return null;
	}
	
	/// <summary>
	/// Walks pJsonProducts[pCategoryName] and builds one Product per entry. Filing follows the
	/// entry's own category, so a ball entry placed in the pins file still ends up in Balls.
	/// </summary>
	void CreateProducts(string pCategoryName, JsonData pJsonProducts)
	{ 
		for (int i = 0; i < pJsonProducts[pCategoryName].Count; i++)
		{ 
			// index and price go through ToString and int.Parse, so a non-integer value throws
			// FormatException and the remaining entries are not built.
			_tempProduct = new Product(pJsonProducts[pCategoryName][i]["category"].ToString(), 
		                       pJsonProducts[pCategoryName][i]["name"].ToString(),
		                       pJsonProducts[pCategoryName][i]["description"].ToString(),
		                       int.Parse(pJsonProducts[pCategoryName][i]["index"].ToString()),
		                       int.Parse(pJsonProducts[pCategoryName][i]["price"].ToString()));	

			// The slot is i, the entry's position in its file, not its "index" field. The sixth
			// entry of the pins file goes to Pins[5] whatever its index says.
			switch (_tempProduct.Category)
			{ 
				case ballCategory:
					// Arrays are created on the first matching entry and never resized. A file
					// with more entries than the size (60, 40, 3, 4, 6 or 6) throws
					// IndexOutOfRangeException. A category with no entries leaves its property
					// null.
					if (Balls == null)
					{
						Balls = new Product[60];
					}
					Balls[i] = _tempProduct;
					break;

				case pinCategory:
					if (Pins == null)
					{
						Pins = new Product[40];
					}
					Pins[i] = _tempProduct;
					break;

				case stageCategory:
					if (Stages == null)
					{
						Stages = new Product[3];
					}
					Stages[i] = _tempProduct;
					break;
				case coinsCategory:
					if (Coins == null)
					{
						Coins = new Product[4];
					}
					Coins[i] = _tempProduct;
					break;
				case musicsCategory:
					if (Musics == null)
					{
						Musics = new Product[6];
					}
					Musics[i] = _tempProduct;
					break;
				case utilsCategory:
					if (Utils == null)
					{
						Utils = new Product[6];
					}
					Utils[i] = _tempProduct;
					break;

				// An entry with an unrecognised category is built as a Product and then not stored
				// anywhere.
				default: break;
			}
		}
	}		
}
