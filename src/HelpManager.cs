/*
 * Runs a paged help overlay. ToggleHelp swaps the help panel with the pause, HUD pause,
 * insta-bumper and help-text buttons. _currentPage records which page is showing. NextPage,
 * PreviousPage, ShowIndex and the chapter jumps each move _currentPage and then show one page or
 * chapter transform, hiding the rest through Globals.ToggleChildren.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpManager : MonoBehaviour {
	
	public List<Transform> pages;
	public List<Transform> chapters;

	public Transform help;
	public Transform pauseButtons;
	public Transform hudPauseButton;
	public Transform instaBumperButton;
	public Transform helpText;

	private int _currentPage;

	private bool _showingHelp;
	/// <summary>
	/// The setter body is empty, so outside code can only read this; the value changes only inside
	/// ToggleHelp.
	/// </summary>
	public bool ShowingHelp {
		get { return _showingHelp; }
		private set{}
	}

	void Start () {
		_currentPage = 0;
		Globals.Instance().ToggleChildren(false, help);
		_showingHelp = false;
	}

	/// <summary>
	/// Opening always starts at page 0; closing resets _currentPage to 0 and brings back the pause
	/// buttons.
	/// </summary>
	public void ToggleHelp() {
		if (!_showingHelp) {
			Debug.Log("Showing Help");
			Globals.Instance().ToggleChildren(true, help);
			Globals.Instance().ToggleChildren(false, pauseButtons);
			Globals.Instance().ToggleChildren(false, hudPauseButton);
			Globals.Instance().ToggleChildren(false, instaBumperButton);
			Globals.Instance().ToggleChildren(false, helpText);
			ShowPage(0);
		} else {
			Debug.Log("Hiding Help");
			Globals.Instance().ToggleChildren(false, help);
			Globals.Instance().ToggleChildren(true, pauseButtons);
			Globals.Instance().ToggleChildren(true, hudPauseButton);
			// The insta-bumper button returns only if the stored count is above zero; a missing
			// key reads as 0.
			if (PlayerPrefs.GetInt(PlayerPrefsKeys.InstaBumperCount.ToString(), 0) > 0) {
				Globals.Instance().ToggleChildren(true, instaBumperButton);
			}
			_currentPage = 0;
		}
		_showingHelp = !_showingHelp;
	}

	public void NextPage() {
		// Stops at the last page; with an empty list the bound is -1, so nothing happens.
		if (_currentPage < pages.Count - 1) {
			_currentPage++;
			ShowPage(_currentPage);
		}
	}

	public void PreviousPage() {
		if (_currentPage > 0) {
			_currentPage--;
			ShowPage(_currentPage);
		}
	}

	/// <summary>
	/// Shows only the page at pIndex; an index outside the list leaves every page hidden.
	/// </summary>
	private void ShowPage(int pIndex) {
		for (int i = 0; i < pages.Count; i++) {
			if (i == pIndex) {
				Globals.Instance().ToggleChildren(true, pages[pIndex]);
				Debug.Log("Page shown: " + pages[pIndex].name);
			} else {
				Globals.Instance().ToggleChildren(false, pages[i]);
			}
		}
	}

	private void ShowChapter(int pIndex) {
		foreach (Transform page in pages) {
			Globals.Instance().ToggleChildren(false, page);
		}

		for (int i = 0; i < chapters.Count; i++) {
			if (i == pIndex) {
				Globals.Instance().ToggleChildren(true, chapters[pIndex]);
				// Sets _currentPage to the chapter's position in pages so Next and Previous
				// continue from it; a chapter not found in pages gives -1.
				_currentPage = GetChapterPage(chapters[pIndex]);
			} else {
				Globals.Instance().ToggleChildren(false, chapters[i]);
			}
		}
	}

	private int GetChapterPage(Transform pChapter) {
		for (int i = 0; i < pages.Count; i++) {
			if (pChapter.Equals(pages[i])) {
				return i;
			}
		}
		return -1;
	}

	public void ShowIndex() {
		_currentPage = 1;
		ShowPage(_currentPage);
	}

	public void GoToChapter1() {
		ShowChapter(0);
	}

	public void GoToChapter2() {
		ShowChapter(1);
	}

	public void GoToChapter3() {
		ShowChapter(2);
	}

	public void GoToChapter4() {
		ShowChapter(3);
	}

	public void GoToChapter5() {
		ShowChapter(4);
	}

	public void GoToChapter6() {
		ShowChapter(5);
	}

	public void GoToChapter7() {
		ShowChapter(6);
	}

	public void TalkToUs() {
		Application.OpenURL ("mailto:support@game-studio.example?subject=Email&body=from Unity");
	}
}
