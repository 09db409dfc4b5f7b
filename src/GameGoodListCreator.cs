/*
 * Lays out one store category's product tiles in a three-column grid. For each entry in the
 * PurchaseProductManager's ProductList it clones the template tile for that column and moves the
 * clone down by its row. It names the tile's button callbacks by index and registers the tile with
 * the scene manager and the rotator according to _productName, which subclasses set in Start. A
 * background strip is cloned at the start of each row. After the loop the three template tiles are
 * destroyed.
 */
using UnityEngine;

public class GameGoodListCreator : MonoBehaviour {
    /// <summary>
    /// Vertical distance in world units between rows; row 2 sits 4.2 below row 0.
    /// </summary>
    public const float yOffset = 2.1f;
    /// <summary>
    /// Product i goes to row i / 3 and column i % 3; for example, i = 7 is row 2, column 1.
    /// </summary>
    private const int goodsPerRow = 3;
    
    /// <summary>
    /// Chooses the per-kind branch in PositionGoods and forms part of each button's method name.
    /// </summary>
    protected string _productName;
    
    public ObjectRotator objectRotator;
    /// <summary>
    /// Holds the background strips; child 0 is the strip every row clone is offset from.
    /// </summary>
    public Transform bg;
    public GameObject gameGoodBG0;
    public GameObject gameGoodBG1;
    public GameObject gameGoodBG2;
    public NewStoreSceneManager storeSceneManager;
    /// <summary>
    /// Parent of every cloned tile; its PurchaseProductManager supplies the product count.
    /// </summary>
    public Transform purchaseProductManager;
    
    public void PositionGoods() {
        for (int i = 0; i < purchaseProductManager.GetComponent<PurchaseProductManager>().ProductList.Length; i++) {
            int row = i / goodsPerRow;
            GameObject sourceBG;
            GameObject currentBG;
            int column = i % goodsPerRow; 
            switch (column) {
                case 0:
                    sourceBG = gameGoodBG0;
                    currentBG = (GameObject)Instantiate(gameGoodBG0);
                    
                    // New strips are appended after child 0, so GetChild(0) keeps returning the
                    // first strip as rows are added.
                    Transform mainBG = bg.GetChild(0);
                    GameObject bgNew = (GameObject)Instantiate(mainBG.gameObject);
                    // i is a multiple of three here, so yOffset * i / goodsPerRow equals yOffset * row;
                    // for i = 6 it is 4.2.
                    bgNew.transform.position = new Vector3(mainBG.position.x, mainBG.position.y - (yOffset * i/goodsPerRow), mainBG.position.z);
                    bgNew.transform.parent = bg;
                    // Strips are named from the row number plus one, so i = 0 gives BG1 and i = 3
                    // gives BG2.
                    bgNew.name = "BG"+(i / goodsPerRow + 1);
                break;
                case 1:
                    sourceBG = gameGoodBG1;
                    currentBG = (GameObject)Instantiate(gameGoodBG1);
                break;
                case 2:
                default:
                    sourceBG = gameGoodBG2;
                    currentBG = (GameObject)Instantiate(gameGoodBG2);
                break;
            }
            currentBG.transform.parent = purchaseProductManager;
            currentBG.name = "GameGoodBG" + i;
            
            // The position comes from the template's world position, not the clone's; for i = 4
            // (row 1, column 1) the tile sits 2.1 below gameGoodBG1.
            currentBG.transform.position = new Vector3(sourceBG.transform.position.x, sourceBG.transform.position.y - (yOffset * row), sourceBG.transform.position.z);
            
            Transform goodItem = currentBG.transform.GetChild(0);
            // The index suffix ties each button to product i; for balls, i = 4 gives RotateBall4
            // and ToggleBall4.
            goodItem.GetComponent<UIButton>().methodToInvoke = "Rotate" + _productName + i;
            goodItem.FindChild("GameGoodToggleButton").GetComponent<UIStateToggleBtn>().methodToInvoke = "Toggle" + _productName + i;
            // Materials and alley arrays are read at index i, so each must hold at least
            // ProductList.Length entries.
            switch (_productName) {
                case "Ball":
                    objectRotator.products.Add(goodItem.FindChild(_productName));
                    storeSceneManager.gameBalls.Add(goodItem);
    
                    if (Materials.Instance == null) {
                        Application.LoadLevel("MainMenu");
                    }
                    goodItem.FindChild(_productName).renderer.material = Materials.Instance.ballMaterials[i];
				break;

                case "Pin":
                    objectRotator.products.Add(goodItem.FindChild(_productName));
                    storeSceneManager.gamePins.Add(goodItem);
                    
                    goodItem.FindChild(_productName).renderer.material = Materials.Instance.pinMaterials[i];
                break;

                // The stage placeholder is replaced by an alley model that is raised 0.3 above it
                // and scaled to 0.06, and the model is what gets rotated.
                case "Stage":
                    storeSceneManager.gameStages.Add(goodItem);
                    
                    GameObject newStage = (GameObject) Instantiate(Materials.Instance.alleys[i]);
                    newStage.transform.parent = goodItem;
                    Vector3 oldPosition = goodItem.FindChild(_productName).position;
                    newStage.transform.position = new Vector3(oldPosition.x, oldPosition.y + .3f, oldPosition.z);
                    newStage.transform.localScale = new Vector3(.06f, .06f, .06f);
                    Destroy(goodItem.FindChild(_productName).gameObject);
                    
                    objectRotator.products.Add(newStage.transform);
                break;
                
                case "Music":
                    objectRotator.products.Add(goodItem.FindChild(_productName));
                    storeSceneManager.gameMusics.Add(goodItem);
                    
                    goodItem.FindChild(_productName).renderer.material = Materials.Instance.musicMaterials[i];
                break;
            }
        }
        // The templates are removed so that only the generated tiles remain under the product
        // manager.
        if (gameGoodBG0 != null) {
            Destroy(gameGoodBG0);
        }
        if (gameGoodBG1 != null) {
            Destroy(gameGoodBG1);
        }
        if (gameGoodBG2 != null) {
            Destroy(gameGoodBG2);
        } 
    }
}
