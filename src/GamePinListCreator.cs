/*
 * Sets the product kind to Pin, so PositionGoods builds pin tiles.
 */
using UnityEngine;

public class GamePinListCreator : GameGoodListCreator {
	
	void Start () {
        _productName = "Pin";
	}
	
	void Update () {
	
	}
}
