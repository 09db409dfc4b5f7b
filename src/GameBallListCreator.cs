using UnityEngine;

public class GameBallListCreator: GameGoodListCreator  {

	// Use this for initialization
	void Start () {
        // Unity calls Start before the first Update, so _productName is unset until then.
        _productName = "Ball";
	}
}
