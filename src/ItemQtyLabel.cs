/*
 * Writes an integer onto the SpriteText of the same object, looking the component up on first use
 * and caching it.
 */
using UnityEngine;

public class ItemQtyLabel : MonoBehaviour {
    private SpriteText coinsText;
	
    private SpriteText CoinsText {
    	get{
    		if (coinsText == null) {
    			coinsText = gameObject.GetComponent<SpriteText>();
    		}
	        return coinsText;
    	}
    }
	
	void Start () {
	}
	
	public void UpdateValue(int coins){
		CoinsText.Text = coins.ToString();
	}
}
