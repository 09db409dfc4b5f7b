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
			int strikes = Increase(Achievements.StrikeCounter);
			UnlockAt(strikes, 1, AchievementIDs.OneStrike);
			UnlockAt(strikes, 5, AchievementIDs.FiveStrikes);
			UnlockAt(strikes, 10, AchievementIDs.TenStrikes);
			UnlockAt(strikes, 50, AchievementIDs.FiftyStrikes);
			UnlockAt(strikes, 100, AchievementIDs.HundredStrikes);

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
				UnlockAt(Increase(Achievements.HookStrikeCounter), 10, AchievementIDs.TenHookStrikes);
			}
		}

		if (pFrame.IsSpare())
		{
			int spares = Increase(Achievements.SpareCounter);
			UnlockAt(spares, 1, AchievementIDs.OneSpare);
			UnlockAt(spares, 5, AchievementIDs.FiveSpares);
			UnlockAt(spares, 10, AchievementIDs.TenSpares);
			UnlockAt(spares, 50, AchievementIDs.FiftySpares);
			UnlockAt(spares, 100, AchievementIDs.HundredSpares);

			if (SlowBall)
			{
				Unlock(AchievementIDs.SlowBallSpare);
			}

			if (SplitFrame)
			{
				int splits = Increase(Achievements.SplitClearedCounter);
				UnlockAt(splits, 1, AchievementIDs.ClearOneSplit);
				UnlockAt(splits, 10, AchievementIDs.ClearTenSplits);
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
			int balls = Increase(Achievements.BallBetween2PinsCounter);
			UnlockAt(balls, 1, AchievementIDs.OneBallBetween2Pins);
			UnlockAt(balls, 10, AchievementIDs.TenBallsBetween2Pins);
		}
	}

	/// <summary>
	/// Called for a frame scored 1.
	/// </summary>
	public void CheckFrame()
	{
		int frames = Increase(Achievements.OnePinPerFrameCounter);
		UnlockAt(frames, 1, AchievementIDs.OneSinglePinFrame);
		UnlockAt(frames, 20, AchievementIDs.TwentySinglePinFrame);
		UnlockAt(frames, 50, AchievementIDs.FiftySinglePinFrame);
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

	private int Increase(Achievements pCounter)
	{
		int value = PlayerPrefs.GetInt(pCounter.ToString(), 0) + 1;
		PlayerPrefs.SetInt(pCounter.ToString(), value);
		PlayerPrefs.Save();
		return value;
	}

	private void UnlockAt(int pCount, int pTarget, AchievementIDs pId)
	{
		if (pCount == pTarget)
		{
			Unlock(pId);
		}
	}

	private void Unlock(AchievementIDs pId)
	{
		Globals.Instance().openFeintWrapper.UnlockAchievement((int)pId);
	}
}
