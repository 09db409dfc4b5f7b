/*
 * Sets the product kind to Music, so PositionGoods builds music tiles.
 */
using UnityEngine;

public class GameMusicListCreator : GameGoodListCreator {
	
	void Start () {
        _productName = "Music";
	}
}
