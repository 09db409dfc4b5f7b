/*
 * Sets the product kind to Stage, so PositionGoods builds alley tiles.
 */
using UnityEngine;

public class GameStageListCreator : GameGoodListCreator {

    void Start () {
        _productName = "Stage";
    }
    
}
