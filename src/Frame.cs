/*
 * Models one bowling frame as a list of rolls, each holding a fallen-pin count and an array of
 * per-pin fallen flags. Strike and spare compare roll counts with GameManager.MaxPins. IsSplit
 * matches the first roll's flag array against a fixed set of standing-pin patterns. The score is
 * only stored here and stays -1 until a caller assigns it. The roll accessors return 0 for rolls
 * not yet added.
 */
using System.Collections.Generic;
using System;

public class Frame {
    private List<Roll> _rolls;
    public bool HasGoldenPins;

    private int _score = -1;

    public Frame() {
        _rolls = new List<Roll>();
    }

    public int score {
        get { return _score; }
        set { _score = value; }
    }
    public List<Roll> rolls {
        get { return _rolls; }
    }

    public void AddRoll(int pins, bool[] fallenPins) {
        _rolls.Add(new Roll(pins, fallenPins));
    }

    /// <summary>
    /// Needs exactly two rolls summing to MaxPins, so a one-roll strike frame and a three-roll
    /// frame both return false.
    /// </summary>
    public bool IsSpare() {
        if (_rolls.Count == 2
            && _rolls[0].FallenPins + _rolls[1].FallenPins == GameManager.MaxPins)
            return true;
        return false;
    }

    /// <summary>
    /// Only a single roll of MaxPins counts, so this returns false as soon as a second roll is
    /// added.
    /// </summary>
    public bool IsStrike() {
        if (_rolls.Count == 1
            && _rolls[0].FallenPins == GameManager.MaxPins)
            return true;
        return false;
    }

    /// <summary>
    /// Returns -1 when there are fewer than three rolls. Otherwise it counts the rolls that knocked
    /// down MaxPins; with MaxPins 10, rolls of 10, 10 and 4 give 2.
    /// </summary>
    public int LastFrameStrikeCounter() {
        if (_rolls.Count >= 3) {
            int strikeCounter = 0;
            for (int i = 0; i < _rolls.Count; i++) {
                if (_rolls[i].FallenPins == GameManager.MaxPins)
                    strikeCounter++;
            }
            return strikeCounter;
        }
        return -1;
    }

    /// <summary>
    /// Only evaluated after exactly one roll. In each pattern, the listed indices must still stand
    /// and every other index must have fallen, and the first exact match returns true. For example,
    /// a roll leaving only pins 6 and 9 standing matches the first pattern.
    /// </summary>
    public bool IsSplit() {
        if (_rolls.Count == 1) {
            List<int> _nonFallenPins = new List<int>();
            _nonFallenPins.Add(6);
            _nonFallenPins.Add(9);
            if (hasSplitConfiguration(_nonFallenPins))
                return true;
            _nonFallenPins.Clear();

            _nonFallenPins.Add(5);
            _nonFallenPins.Add(6);
            _nonFallenPins.Add(9);
            if (hasSplitConfiguration(_nonFallenPins))
                return true;
            _nonFallenPins.Clear();

            _nonFallenPins.Add(5);
            _nonFallenPins.Add(6);
            if (hasSplitConfiguration(_nonFallenPins))
                return true;
            _nonFallenPins.Clear();

            _nonFallenPins.Add(3);
            _nonFallenPins.Add(6);
            _nonFallenPins.Add(9);
            if (hasSplitConfiguration(_nonFallenPins))
                return true;
            _nonFallenPins.Clear();

            _nonFallenPins.Add(3);
            _nonFallenPins.Add(9);
            if (hasSplitConfiguration(_nonFallenPins))
                return true;
            _nonFallenPins.Clear();

            _nonFallenPins.Add(2);
            _nonFallenPins.Add(6);
            if (hasSplitConfiguration(_nonFallenPins))
                return true;
            _nonFallenPins.Clear();

            _nonFallenPins.Add(3);
            _nonFallenPins.Add(5);
            if (hasSplitConfiguration(_nonFallenPins))
                return true;
            _nonFallenPins.Clear();

            _nonFallenPins.Add(1);
            _nonFallenPins.Add(9);
            if (hasSplitConfiguration(_nonFallenPins))
                return true;
            _nonFallenPins.Clear();

            _nonFallenPins.Add(6);
            _nonFallenPins.Add(8);
            if (hasSplitConfiguration(_nonFallenPins))
                return true;
            _nonFallenPins.Clear();

            _nonFallenPins.Add(7);
            _nonFallenPins.Add(9);
            if (hasSplitConfiguration(_nonFallenPins))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Builds the complement of pNonFallenPins over indices 0 to MaxPins-1. It then requires every
    /// complement pin to have fallen and every listed pin to stand in the first roll.
    /// </summary>
    private bool hasSplitConfiguration(List<int> pNonFallenPins) {
        List<int> _fallenPins = new List<int>();
        for (int i = 0; i < GameManager.MaxPins; i++) {
            _fallenPins.Add(i);
        }
        foreach (int i in pNonFallenPins) {
            _fallenPins.Remove(i);
        }

        return pinsOnArray(_fallenPins, 0, false) && pinsOnArray(pNonFallenPins, 0, true);
    }

    /// <summary>
    /// Walks the list recursively from pIndex. In standing mode it fails on any fallen flag,
    /// otherwise on any standing flag; an empty list yields true.
    /// </summary>
    private bool pinsOnArray(List<int> pPinsArray, int pIndex, bool pIsCheckingStandingPins) {
        if (pIndex >= pPinsArray.Count)
            return true;
        if ((pIsCheckingStandingPins ? _rolls[0].FallenPinsArray[pPinsArray[pIndex]] : !_rolls[0].FallenPinsArray[pPinsArray[pIndex]]))
            return false;

        return pinsOnArray(pPinsArray, ++pIndex, pIsCheckingStandingPins);
    }

    /// <summary>
    /// Returns 0 for a roll not yet added, which cannot be told apart from a roll that knocked down
    /// no pins.
    /// </summary>
    public int FirstRollFallenPins() { 
        if (_rolls.Count > 0)
            return _rolls[0].FallenPins;
        return 0;
    }
    public int SecondRollFallenPins() {
        if (_rolls.Count > 1)
            return _rolls[1].FallenPins;
        return 0;
    }
    public int ThirdRollFallenPins() {
        if (_rolls.Count > 2)
            return _rolls[2].FallenPins;
        return 0;
    }

    public int TotalFallenPins() {
        int total = 0;
        foreach (Roll roll in rolls) {
            total += roll.FallenPins;
        }
        return total;
    }

}
