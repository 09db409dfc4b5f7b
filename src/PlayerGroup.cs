/*
 * Tracks a bowling game for one or more players: whose turn it is, the current frame, and when the
 * game ends. PinsDropped is called after each roll and decides whether the turn is over. When it
 * is, GetNextPlayer hands the frame to the player's Scorer, moves to the next player, and advances
 * the frame once play wraps back to player 0. The frame count comes from the static
 * actualLastFrame, which must be set before a group is built. setListener must be called before
 * rolls are reported, since both methods call the listener.
 */
using System.Collections.Generic;
using System.Linq;

public class PlayerGroup
{
	/// <summary>
	/// Frame count for new groups, and the value that SetNextFrameLast and ResetPlayerGroup
	/// restore. The options screen sets it to 3 or 10.
	/// </summary>
	public static int actualLastFrame = 1;
	/// <summary>
	/// True while SetNextFrameLast has shortened maxFrames, so the next call restores the full
	/// length.
	/// </summary>
	private bool _toggledNextFrameLast = false;

	private IRowPlayedListener listener = null;
	private List<Player> players;
	/// <summary>
	/// Counts turns taken. The current player is players[playerCounter % TotalPlayers].
	/// </summary>
	private int playerCounter; // to get next player
	
	private string _totalScore; // single string with all scores separated by \n
	public Player currentPlayer { get; private set; }
	public int TotalPlayers { get { return players.Count; } }
	public int currentFrame { get; private set; } // 0 based
	public int maxFrames { get; private set; }
	/// <summary>
	/// Set when the turn on the last frame passes back to player 0.
	/// </summary>
	public bool ShouldChangeScene { get; private set; }
	/// <summary>
	/// Cleared at the start of every PinsDropped and set when the turn passes on.
	/// </summary>
	public bool ChangedPlayerOrFrame { get; private set; }
	public int ExtraCoinsEarned { get; private set; }

	public PlayerGroup(string singlePlayerName)
	{
		players = new List<Player>();
		Player player = new Player (0, singlePlayerName);
		players.Add (player);
		init (actualLastFrame);
		ChangedPlayerOrFrame = true;
		_toggledNextFrameLast = false;
	}

	public PlayerGroup(List<string> playerNames)
	{
		players = new List<Player>();
		int index = 0;
		foreach (string playerName in playerNames) {
			Player player = new Player (index++, playerName);
			players.Add(player);
		}
		init (actualLastFrame);
	}

	public void setListener(IRowPlayedListener rowListener) {
		listener = rowListener;
	}

	/// <summary>
	/// Points play at the first player in frame 0.
	/// </summary>
	private void init(int maxFrames)
	{
		this.maxFrames = actualLastFrame;
		playerCounter = 0;
		currentFrame = 0;
		currentPlayer = players [playerCounter];
	}
	
	// Returns true if end of round or false if continue current round (get more bowling in)
	public bool PinsDropped(int numberOfPinsDropped, bool pIsGoldenPin)
	{
		ChangedPlayerOrFrame = false;

		// Number of the roll index that ends the turn. CurrentRoll starts at 0, so in a normal
		// frame the first roll arrives with 0 and is counted up to 1; the second roll arrives with
		// 1, matches, and ends the turn. On the last frame the limit becomes 2 (a third roll)
		// after a spare, on the third roll, or after a first-roll strike.
		int possibleNumberOfTimesPlayedOnLastFrame = 1;
		Frame frame = currentPlayer.currentFrame;
		Scorer score = currentPlayer.score;
		frame.HasGoldenPins = pIsGoldenPin;

		AchievementsManager.Instance.CheckScoreAchievement (frame);
		
		// Checks if it's the last frame and if player should play again
		if (IsLastFrame())
		{
			if (frame.IsSpare() || score.CurrentRoll == 2 || frame.rolls[0].FallenPins == GameManager.MaxPins)
			{
				possibleNumberOfTimesPlayedOnLastFrame = 2;
			}
		}
		
		if (score.CurrentRoll == possibleNumberOfTimesPlayedOnLastFrame || (frame.IsStrike() && !IsLastFrame()))
		{
			// During the full tutorial the turn is reported as over, but the player and frame do
			// not advance.
			if (!Globals.ShouldShowFullTutorial)
			{
				GetNextPlayer(frame, score);
			}
			return true;
		}
		
		// A spare in the last saved frame can be scored as soon as this frame's first roll is
		// known.
		score.UpdateSpareFrame (frame);
		
		listener.OnRowEnd(currentPlayer.id, score.Frames.Count, score.CurrentRoll);
		
		score.CurrentRoll++;
		
		// On the last frame, true is returned without changing player after a second-roll strike,
		// a two-roll total of MaxPins, or a spare or strike frame. For example, 4 then 6 with
		// MaxPins 10 returns true.
		if (IsLastFrame())
		{
			if (frame.rolls.Count >= 2)
			{
				if (frame.rolls[1].FallenPins == GameManager.MaxPins)
				{
					return true;
				}
				
				if (frame.rolls[0].FallenPins + frame.rolls[1].FallenPins == GameManager.MaxPins)
				{
					return true;
				}
			}
			
			if (frame.IsSpare()) { return true; }
			if (frame.IsStrike()) { return true; }
			return false;
		}
		
		return false;
	}

	public bool IsLastFrame()
	{
		// For example, with maxFrames 3, frame index 2 is the last.
		return currentFrame == maxFrames - 1;
	}
	
	/// <summary>
	/// Closes the current player's frame: scores and reports it, starts a new frame unless this was
	/// the last one, then rotates to the next player.
	/// </summary>
	private Player GetNextPlayer(Frame pCurrentFrame, Scorer pCurrentScore)
	{
		ChangedPlayerOrFrame = true;
		pCurrentScore.UpdateScore (pCurrentFrame);
		
		listener.OnFrameEnd(currentPlayer.id, pCurrentScore.Frames.Count - 1, pCurrentScore.CurrentRoll);
		
		Globals.Instance().framesPlayed++;
		
		// On the last frame, CurrentRoll and the frame are kept, so the finished frame stays as
		// the player's currentFrame.
		if (!IsLastFrame())
		{
			pCurrentScore.CurrentRoll = 0;
			currentPlayer.NewFrame();
		}
		
		// For example, with three players and playerCounter 2, incrementing gives 3, and 3 % 3 =
		// 0, so play returns to player 0 and the round closes.
		currentPlayer = players [++playerCounter % TotalPlayers];
		if (currentPlayer.id == 0) {
			// After the final round, the scores of frames flagged with golden pins are added to
			// ExtraCoinsEarned before the scene change is signalled.
			if (IsLastFrame()) {
				foreach (Player player in players) {
					foreach (Frame frame in player.score.Frames) {
						if (frame.HasGoldenPins) {
							ExtraCoinsEarned += frame.score;
						}
					}
				}
				ShouldChangeScene = true;
			} else {
				// The frame index advances only after every player has finished the frame.
				currentFrame++;
			}
		}
		return currentPlayer;

	}
	
	/// <summary>
	/// Rebuilt on every call: a "Total" header, then each player's total, each followed by a blank
	/// line.
	/// </summary>
	public string StringTotalScore () {
		_totalScore = "Total \n \n";
		foreach (Player player in players) {
			_totalScore += player.score.TotalScore().ToString() + "\n \n";
		}
		return _totalScore;
	}

	public int IntTotalScore () {
		int pointsTotal = 0;
		foreach (Player player in players)
		{
			pointsTotal += player.score.TotalScore();
		}
		return pointsTotal;
	}

	/// <summary>
	/// For the frame in play, the current player, or anyone whose frame is not saved yet, is read
	/// from their in-progress frame. Later frames read 0, and earlier frames come from the Scorer's
	/// saved list.
	/// </summary>
	public int GetFirstRollPins (int playerIndex, int frameIndex)
	{
		if (frameIndex == currentFrame)
		{
			if (players [playerIndex].Equals (currentPlayer) || frameIndex > players [playerIndex].score.Frames.Count - 1)
			{
				return players [playerIndex].currentFrame.FirstRollFallenPins ();
			}
			
			return players [playerIndex].score.Frames[frameIndex].FirstRollFallenPins ();
		} 
		
		if (frameIndex > currentFrame)
		{
			return 0;				
		}

		return players [playerIndex].score.Frames[frameIndex].FirstRollFallenPins ();
	}

	/// <summary>
	/// Same frame selection as GetFirstRollPins, for the second roll.
	/// </summary>
	public int GetSecondRollPins (int playerIndex, int frameIndex)
	{
		if (frameIndex == currentFrame) {
			if (players [playerIndex].Equals (currentPlayer) || frameIndex > players [playerIndex].score.Frames.Count - 1) {
				return players [playerIndex].currentFrame.SecondRollFallenPins ();
			} 

			return players [playerIndex].score.Frames [frameIndex].SecondRollFallenPins ();
		} 
		
		if (frameIndex > currentFrame) {
			return 0;			
		}

		return players [playerIndex].score.Frames [frameIndex].SecondRollFallenPins ();
	}

	/// <summary>
	/// Same frame selection as GetFirstRollPins, for the third roll.
	/// </summary>
	public int GetThirdRollPins (int playerIndex, int frameIndex)
	{
		if (frameIndex == currentFrame) {
			if (players [playerIndex].Equals (currentPlayer) || frameIndex > players [playerIndex].score.Frames.Count - 1) {
				return players [playerIndex].currentFrame.ThirdRollFallenPins ();
			} 

			return players [playerIndex].score.Frames [frameIndex].ThirdRollFallenPins ();
		} 
		
		if (frameIndex > currentFrame) {
			return 0;			
		}

		return players [playerIndex].score.Frames [frameIndex].ThirdRollFallenPins ();
	}

	/// <summary>
	/// Running total up to frameIndex. For the frame in play with no later saved frame, -1 is
	/// returned while the player's current frame score is still -1. Later frames give 0.
	/// </summary>
	public int GetFrameScore (int playerIndex, int frameIndex)
	{
		if (frameIndex == currentFrame) {
			if (frameIndex >= players[playerIndex].score.Frames.Count - 1)
			{
				return players[playerIndex].currentFrame.score == -1 ? -1 : players [playerIndex].GetPartialScore(frameIndex);
			}
			return players [playerIndex].GetPartialScore(frameIndex);
		}
		if (frameIndex > currentFrame) {
			return 0;
		}
		return players [playerIndex].GetPartialScore(frameIndex);

	}

	public int GetPlayerScore (int playerIndex)
	{
		return players [playerIndex].totalScore;
	}

	public string GetPlayerName (int playerIndex)
	{
		return players [playerIndex].name;
	}

	/// <summary>
	/// Resets every player and the turn state, and init restores maxFrames from actualLastFrame, so
	/// a shortened game returns to full length.
	/// </summary>
	public void ResetPlayerGroup ()
	{
		_toggledNextFrameLast = false;
		ChangedPlayerOrFrame = true;
		ShouldChangeScene = false;
		foreach (Player player in players)
		{
			player.ResetPlayer();
		}

		init (maxFrames);
		ExtraCoinsEarned = 0;
	}

	/// <summary>
	/// True on the last frame while a third roll is still possible: after a first-roll strike,
	/// before the second roll, or when the first two rolls total MaxPins.
	/// </summary>
	public bool FrameHas3Rolls ()
	{
		if (IsLastFrame ()) {
			if (currentPlayer.currentFrame.FirstRollFallenPins () == GameManager.MaxPins) {
				return true;
			} 

			if (currentPlayer.currentFrame.rolls.Count < 2) {
				return true;
			}

			if (currentPlayer.currentFrame.FirstRollFallenPins () + currentPlayer.currentFrame.SecondRollFallenPins () == GameManager.MaxPins) {
				return true;
			}

			return false;
		}
		return false;
	}

	/// <summary>
	/// Takes the first player with the highest total as leader, then adds every other player with
	/// the same total and a different name. For example, totals 90, 120 and 120 give the second and
	/// third players.
	/// </summary>
	public List<Player> GetWinnersList() {
		int maxScore = 0;
		List<Player> winners = new List<Player>();
		Player currentLeader = players.First ();
		
		foreach (Player player in players)
		{
			if (maxScore < player.totalScore)
			{
				maxScore = player.totalScore;
				currentLeader = player;
			}
		}
		winners.Add (currentLeader);
		
		foreach (Player player in players)
		{
			if (maxScore == player.totalScore && currentLeader.name != player.name)
			{
				winners.Add(player);
			}
		}
		
		return winners;
	}

	/// <summary>
	/// Toggles a shortened game. The first call makes the next frame the last by setting maxFrames
	/// to currentFrame + 2, so frame index 1 gives 3. The next call restores actualLastFrame and
	/// returns false. Returns true at once when already on the last frame.
	/// </summary>
	public bool SetNextFrameLast() {
		if (IsLastFrame()) return true;
		if (!_toggledNextFrameLast) {
			if (currentFrame < maxFrames - 1) {
				_toggledNextFrameLast = true;
				maxFrames = currentFrame + 2; // Current and Next
				return true;
			} else {
				return false;
			}
		}
		_toggledNextFrameLast = false;
		maxFrames = actualLastFrame;
		return false;
	}
}
