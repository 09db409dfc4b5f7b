using UnityEngine;

/// <summary>
/// Counts the feats behind the achievements and unlocks their ids through OpenFeint. Counters are
/// kept in PlayerPrefs under the Achievements member names; an id is unlocked when its counter
/// reaches the number its name says, which happens once since the counters only grow.
/// </summary>
public class AchievementsManager
{
	static AchievementsManager _instance;

	/// <summary>
	/// Set by SoundManager while the ball rolls slowly, and by BigScreenManager on a split.
	/// </summary>
	public static bool SlowBall;
	public static bool SplitFrame;

	private static readonly int[] oneToHundred = { 1, 5, 10, 50, 100 };

	public static AchievementsManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new AchievementsManager();
			}

			return _instance;
		}
	}

	public void UnlockGutterAchievement()
	{
		Unlock(AchievementIDs.Gutter);
	}

	public void UnlockTurkeyAchievement()
	{
		Unlock(AchievementIDs.ThreeStrikesInARow);
	}

	public void UnlockCreditsAchievement()
	{
		Unlock(AchievementIDs.CreditsView);
	}

	public void UnlockStoreAchievement()
	{
		Unlock(AchievementIDs.StoreView);
	}

	/// <summary>
	/// Called for each ball with the frame it was added to.
	/// </summary>
	public void CheckScoreAchievement(Frame pFrame)
	{
		if (pFrame.IsStrike())
		{
			Count(Achievements.StrikeCounter, oneToHundred, AchievementIDs.OneStrike, AchievementIDs.FiveStrikes,
				AchievementIDs.TenStrikes, AchievementIDs.FiftyStrikes, AchievementIDs.HundredStrikes);

			if (Globals.Instance().thePlayerGroup.currentFrame == 0)
			{
				Unlock(AchievementIDs.FirstFrameStrike);
			}
		}

		if (ThrowInput.AppliedEffect)
		{
			Unlock(AchievementIDs.HookThrow);

			if (pFrame.IsStrike())
			{
				Count(Achievements.HookStrikeCounter, new[] { 10 }, AchievementIDs.TenHookStrikes);
			}
		}

		if (pFrame.IsSpare())
		{
			Count(Achievements.SpareCounter, oneToHundred, AchievementIDs.OneSpare, AchievementIDs.FiveSpares,
				AchievementIDs.TenSpares, AchievementIDs.FiftySpares, AchievementIDs.HundredSpares);

			if (SlowBall)
			{
				Unlock(AchievementIDs.SlowBallSpare);
			}

			if (SplitFrame)
			{
				Count(Achievements.SplitClearedCounter, new[] { 1, 10 }, AchievementIDs.ClearOneSplit, AchievementIDs.ClearTenSplits);
			}
		}

		// A split counts only when the very next ball clears it.
		if (pFrame.rolls.Count > 1)
		{
			SplitFrame = false;
		}

		if (BallBetween2PinsCollider.HasTouchedCollider)
		{
			BallBetween2PinsCollider.HasTouchedCollider = false;
			Count(Achievements.BallBetween2PinsCounter, new[] { 1, 10 }, AchievementIDs.OneBallBetween2Pins, AchievementIDs.TenBallsBetween2Pins);
		}
	}

	/// <summary>
	/// Called for a frame scored 1.
	/// </summary>
	public void CheckFrame()
	{
		Count(Achievements.OnePinPerFrameCounter, new[] { 1, 20, 50 }, AchievementIDs.OneSinglePinFrame,
			AchievementIDs.TwentySinglePinFrame, AchievementIDs.FiftySinglePinFrame);
	}

	public void CheckLastFrameTurkey()
	{
		Unlock(AchievementIDs.LastFrameTurkey);
	}

	public void CheckBoughtProduct(string pName)
	{
		if (pName == PurchaseBallsManager.productName)
		{
			Unlock(AchievementIDs.NewBallAtStore);
		}
		else if (pName == PurchasePinsManager.productName)
		{
			Unlock(AchievementIDs.NewPinsAtStore);
		}
		else if (pName == PurchaseStagesManager.productName)
		{
			Unlock(AchievementIDs.NewStageAtStore);
		}
	}

	/// <summary>
	/// Adds one to the counter and unlocks the id whose number (at the same place in pTargets) it has
	/// just reached.
	/// </summary>
	private void Count(Achievements pCounter, int[] pTargets, params AchievementIDs[] pIds)
	{
		int value = PlayerPrefs.GetInt(pCounter.ToString(), 0) + 1;
		PlayerPrefs.SetInt(pCounter.ToString(), value);
		PlayerPrefs.Save();

		int index = System.Array.IndexOf(pTargets, value);
		if (index >= 0)
		{
			Unlock(pIds[index]);
		}
	}

	private void Unlock(AchievementIDs pId)
	{
		Globals.Instance().openFeintWrapper.UnlockAchievement((int)pId);
	}
}
