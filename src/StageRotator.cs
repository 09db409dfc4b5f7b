/*
 * Three parameterless methods each turn products[0..2] with the stages-unlocked key and then point
 * the buy button at the "Stage" purchase for the same index.
 */
using UnityEngine;

public class StageRotator : ObjectRotator
{
	public void RotateStage0()
	{
		RotateProduct(products[0], 0, PlayerPrefsKeys.StagesUnlocked ); 
		ChangeButtonBuyMethod("Stage", 0);
	}
	public void RotateStage1()
	{ 
		RotateProduct(products[1], 1, PlayerPrefsKeys.StagesUnlocked ); 
		ChangeButtonBuyMethod("Stage", 1);
	}
	public void RotateStage2()
	{
		RotateProduct(products[2], 2, PlayerPrefsKeys.StagesUnlocked ); 
		ChangeButtonBuyMethod("Stage", 2);
	} 
}
