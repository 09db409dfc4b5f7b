/*
 * Keeps one player's finished frames and fills in their scores as bonus rolls become known. A
 * score of -1 marks a frame not yet settled. Open frames before the final two are scored when
 * added, while strikes and spares wait for later rolls. Each UpdateScore revisits the one or two
 * frames before the new one. Totals skip unscored frames.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Scorer
{
	/// <summary>
	/// Index of the roll within the current frame. PlayerGroup advances it and resets it.
	/// </summary>
	private int _currentRoll;
	private List<Frame> _frames;

	public Scorer ()
	{
		_currentRoll = 0;
		_frames = new List<Frame> ();
	}

	public int CurrentRoll { get { return _currentRoll; } set { _currentRoll = value; } }
	public List<Frame> Frames { get { return _frames; } }
	public void UpdateScore (Frame frame)
	{
		_frames.Add (frame);
		
		if (_frames.Count >= 3)
		{
			Frame prevFrameBeforeLast = _frames [_frames.Count - 3];
			Frame prevFrame = _frames [_frames.Count - 2];
			
			
			if (prevFrameBeforeLast != null)
			{				
				// A strike two frames back that is still unscored needs the next two rolls. After
				// two strikes in a row it adds this frame's first roll, so X, X, 7 gives 27.
				if (prevFrameBeforeLast.IsStrike () && prevFrameBeforeLast.score == -1)
				{
					if (prevFrame.IsStrike ()) {
						prevFrameBeforeLast.score = prevFrameBeforeLast.TotalFallenPins () + prevFrame.TotalFallenPins () + frame.FirstRollFallenPins ();
						if (!frame.IsStrike () && prevFrame.score == -1)
						{
							// From a frame count of maxFrames - 2 onward, the middle strike adds
							// only this frame's first two rolls rather than all of its pins.
							if (_frames.Count >= Globals.Instance().thePlayerGroup.maxFrames - 2) {
								prevFrame.score = prevFrame.TotalFallenPins () + frame.FirstRollFallenPins () + frame.SecondRollFallenPins ();
							} else {
								prevFrame.score = prevFrame.TotalFallenPins () + frame.TotalFallenPins ();
							}
						}
					} else {
						prevFrameBeforeLast.score = prevFrameBeforeLast.TotalFallenPins () + prevFrame.TotalFallenPins ();
					}
				}
				else
				{
					ScorePreviousFrame(prevFrame, frame);
				}
				
			}
		} 
		else if (_frames.Count >= 2)
		{	
			Frame prevFrame = _frames [_frames.Count - 2];
			ScorePreviousFrame(prevFrame, frame);
		}
		
		// Before the count reaches maxFrames - 1, an open frame scores its own pins at once. In
		// the final two frames, a strike or spare scores its own pins only once CurrentRoll is 2
		// or more.
		if (_frames.Count < Globals.Instance().thePlayerGroup.maxFrames - 1)
		{
			if (!frame.IsStrike () && !frame.IsSpare ())
			{
				frame.score = frame.TotalFallenPins ();
			}
		}
		else
		{
			if (frame.IsStrike () || frame.IsSpare ()) {
				if (CurrentRoll >= 2)
				{
					frame.score = frame.TotalFallenPins ();
				}
			}
			else
			{
				frame.score = frame.TotalFallenPins ();
			}
		}

		if (frame.score == 1) {
			AchievementsManager.Instance.CheckFrame();
		}
		// A score of 30 counted once the frame count reaches maxFrames triggers the last-frame
		// turkey check.
		if (frame.score == 30 && _frames.Count >= Globals.Instance().thePlayerGroup.maxFrames) {
			AchievementsManager.Instance.CheckLastFrameTurkey();
		}
	}

	/// <summary>
	/// True for strikes in the last two saved frames plus the given frame, or for strikes counted
	/// within the given frame: three, or two following a strike in the previous frame.
	/// </summary>
	public bool isTurkey(Frame frame) {
		if (_frames.Count >= 2) {
			Frame prevFrameBeforeLast = _frames[_frames.Count - 2];
			Frame prevFrame = _frames[_frames.Count - 1];
			if (prevFrameBeforeLast.IsStrike() && prevFrame.IsStrike() && frame.IsStrike()) {
				return true;
			}
			int strikes = frame.LastFrameStrikeCounter();
			if (strikes >= 2) {
				if (strikes == 3 || (strikes == 2 && prevFrame.IsStrike())) {
					return true;
				}
			}
			return false;
		}
		return false;
	}
	
	public int TotalScore ()
	{
		int total = 0;
		for (int i = 0; i < _frames.Count; i++)
		{
			if (_frames [i].score != -1)
			{
				total += _frames [i].score;
			}
		}
		return total; // totalScore = total Score, not only of one frame.
	}

	/// <summary>
	/// Sums the settled scores of frames 0 to frameIndex. A sum of 0 returns -1, so two gutter
	/// frames read as unscored.
	/// </summary>
	public int PartialScore (int frameIndex)
	{
		int partialScore = 0;
		for (int i = 0; i <= frameIndex; i++)
		{
			if (_frames [i].score != -1)
			{
				partialScore += _frames [i].score;
			}
		}
		
		if (partialScore != 0) {
			return partialScore;
		} else {
			return -1;
		}
		
	}

	/// <summary>
	/// Settles an unscored previous frame from the new one. A strike followed by a non-strike adds
	/// the new frame's first two rolls, or all its pins when the new frame is not the latest saved.
	/// A spare adds the first roll. A strike followed by a strike is left to the three-frame case.
	/// </summary>
	private void ScorePreviousFrame (Frame previousFrame, Frame currentFrame)
	{
		if (previousFrame.score == -1)
		{
			if (previousFrame.IsStrike () && !currentFrame.IsStrike ())
			{	
				if (!_frames[_frames.Count - 1].Equals(currentFrame))
				{
					previousFrame.score = previousFrame.TotalFallenPins () + currentFrame.TotalFallenPins ();
				}
				else
				{
					previousFrame.score = previousFrame.TotalFallenPins () 
										   + currentFrame.FirstRollFallenPins () 
										   + currentFrame.SecondRollFallenPins ();
				}
			}
			else if (previousFrame.IsSpare ()) {
				previousFrame.score = previousFrame.TotalFallenPins() + currentFrame.FirstRollFallenPins();
			}
		}
	}
	
	/// <summary>
	/// Called mid-frame from PinsDropped, so a spare in the last saved frame is scored as soon as
	/// the next first roll lands. For example, 6 and 4 followed by 5 gives 15.
	/// </summary>
	public void UpdateSpareFrame (Frame currentFrame)
	{
		if (_frames.Count > 0 && _frames [_frames.Count - 1].IsSpare () && _frames [_frames.Count - 1].score == -1)
		{
			_frames [_frames.Count - 1].score = _frames [_frames.Count - 1].TotalFallenPins () + currentFrame.FirstRollFallenPins ();
		}
	}
}
