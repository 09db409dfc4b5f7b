/*
 * Drives the bowling game's audio from one component. Its constructor loads its own clips and
 * those of the pin, pit and gutter collider scripts from Resources into static fields. Update
 * rotates background music through the activated tracks with fades, and public methods play roll,
 * impact, scoring, button and announcer sounds. Rolling and strike clips are chosen once per event
 * behind flags that stay set until changed through the public properties. PauseAllSounds records
 * which sources were playing so ResumeAllSounds restarts just those, and the mute and music
 * toggles write the IsMute preference and set the global AudioListener volume.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manages the sounds of the bowling game.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Delay before the scoring effect starts; ScoringSound converts it to samples, so 1 second
    /// becomes 1 × 44100 = 44100 samples.
    /// </summary>
    public float delayInSeconds = 1;

    /// <summary>
    /// Ceiling for background music volume: fade-ins stop adding once the volume reaches it, and
    /// turning music back on restores it.
    /// </summary>
    private const float maxBGSoundVolume = 0.2f;
    /// <summary>
    /// Fraction of a clip's length after which the fade-out starts; at 0.75 a 100-second clip fades
    /// over its last 25 seconds.
    /// </summary>
    private const float _pointToBeginFadeOut = 0.75f;
    /// <summary>
    /// Sample rate used to turn delayInSeconds into the sample-count delay that
    /// AudioSource.Play(ulong) expects.
    /// </summary>
    private const ulong _defaultOutputRate = 44100UL;

    /// <summary>
    /// Counts how many times the current background clip has ended and been restarted; MusicUpdate
    /// resets it to 0 when it picks a new clip.
    /// </summary>
    private int _timesPlayed;

    public AudioSource ballAudio; //The sound the ball makes while it rolls

    /// <summary>
    /// Exposes the flag that keeps BallRollingSound from re-picking the gutter clip; it stays true
    /// until set back through this property.
    /// </summary>
    public bool ChangedRollingSound
    {
        get
        {
            return _changedRollingSound;
        }
        set
        {
            _changedRollingSound = value;
        }
    }

    /// <summary>
    /// Exposes the flag that makes ScoringSound pick strike clips only once; ScoringSound only sets
    /// it true, so it has to be cleared here before another strike gets new clips.
    /// </summary>
    public bool ChangedStrikeSound
    {
        get
        {
            return _changedStrikeSound;
        }
        set
        {
            _changedStrikeSound = value;
        }
    }
    /// <summary>
    /// When true, ScoringSound plays the crowd, effect and announcer sources; ScoringSound sets it
    /// but never clears it.
    /// </summary>
    public bool PlayScoringSound
    {
        get
        {
            return _playScoringSound;
        }
        set
        {
            _playScoringSound = value;
        }
    }

    /// <summary>
    /// Scratch value for the random picks in ScoringSound and ImpactSound.
    /// </summary>
    private int _random;
    public Transform ball; //The ball object

    public AudioSource buttonSoundPlayer;

    //Sound sources
    public Transform soundPlayer; //AudioSource used to play various sound clips
    public Transform crowdSoundPlayer; //AudioSource used to play various crowd sound clips
    public Transform announcer; //AudioSource used to play the announcer voice clips

    public PinsManager pinsManager; //The manager that controls the pins
    public AudioSource laneAudio; //The AudioSource used to play the impact sound for the lane

    public AudioSource bgAmbientSound; //Background sound loop
    public AudioSource bgMusicPlayer1; //Background music
    /// <summary>
    /// The source that the Update loop rotates, ducks and fades; PauseAllSounds and ResumeAllSounds
    /// act on bgMusicPlayer1 instead.
    /// </summary>
    public AudioSource bgMusicPlayer2;

    bool _playScoringSound;

    bool _changedRollingSound; //When the rolling sound has been changed (i.e. determined to be a gutter, fast or slow)
    bool _changedStrikeSound; //When the music that plays on a strike has been picked and played.

    bool _shouldChangeAudioSource;
    /// <summary>
    /// Raised during the last replay of a clip so the fade-out starts near its end; cleared once
    /// VolumeDown reports that the volume has bottomed out.
    /// </summary>
    bool _musicChanged;

    //Booleans to store which audiosources have been playing when game was paused
    bool _pausedSound;

    /// <summary>
    /// Each of these records whether its source was playing when PauseAllSounds ran, so
    /// ResumeAllSounds restarts only those.
    /// </summary>
    bool _ballAudioPlaying;
    bool _soundPlayerPlaying;
    bool _bgMusicPlayerPlaying;
    bool _crowdSoundPlaying;

    //Audio clip variables
    public static AudioClip gutterSound1;
    public static AudioClip gutterSound2;
    public static AudioClip fastSound;
    public static AudioClip slowSound;
    public static AudioClip strikeSound1;
    public static AudioClip strikeSound2;
    public static AudioClip strikeSound3;
    public static AudioClip strikeSound4;
    public static AudioClip strikeCrowdSound1;
    public static AudioClip strikeCrowdSound2;
    public static AudioClip spareSound;
    public static AudioClip spareCrowdSound1;
    public static AudioClip spareCrowdSound2;
    public static AudioClip impactSound1;
    public static AudioClip impactSound2;
    public static AudioClip impactSound3;
    public static AudioClip impactSound4;
    public static AudioClip buttonGoSound;
    public static AudioClip buttonBackSound;
    public static AudioClip buttonGenericSound;
    public static AudioClip gameEndSound;

    public static AudioClip voiceSpare1;
    public static AudioClip voiceSpare2;
    public static AudioClip voiceSplit;
    public static AudioClip voiceStrike1;
    public static AudioClip voiceStrike2;
    public static AudioClip voiceStrike3;

    public static AudioClip bgMusic1;
    public static AudioClip bgMusic2;
    public static AudioClip bgMusic3;
    public static AudioClip bgMusic4;
    public static AudioClip bgMusic5;
    public static AudioClip bgMusic6;
    public static AudioClip bgMusic7;
    public static AudioClip bgMusic8;
    public static AudioClip bgMusic9;

    /// <summary>
    /// Last background index chosen, so RandomMusicPlayer can avoid repeating it; starting at 1
    /// means the first pick skips bgMusic2 when more than one track is activated.
    /// </summary>
    int _previousRand;
	 /// <summary>
	 /// Puts every flag in its idle state and loads the clips during construction, so the static
	 /// clip fields are filled before Update or any play method runs.
	 /// </summary>
	 public SoundManager ()
	{
        _pausedSound = false;

        _changedRollingSound = false;
        _changedStrikeSound = false;
        _playScoringSound = false;

        _ballAudioPlaying = false;
        _soundPlayerPlaying = false;
        _bgMusicPlayerPlaying = false;
        _crowdSoundPlaying = false;

        AddSoundNamesInHashmap();

        _timesPlayed = 0;
        _musicChanged = false;
        _shouldChangeAudioSource = false;
        _previousRand = 1;
        musicsActivated = null;
	}

  

	//Function made to "fade out" the backgroud sound,(decrement its volume) when the music needs to change
	public void VolumeUp(float pIncreasedVolume, AudioSource pBGMusicPlayer) 
	{
        // The cap is checked before adding, so a step can end just above it, e.g. 0.18 + 0.05 =
        // 0.23.
        if (pBGMusicPlayer.volume < maxBGSoundVolume)
		{
            pBGMusicPlayer.volume += pIncreasedVolume;
		}
	}
	//Function made to "fade in" the new background sound music,(increment its volume) when the music needs to change
	public bool VolumeDown(float pDecreasedVolume, AudioSource pBGMusicPlayer)
	{
        // Returns true while a step was taken and false once the volume is at or below 0.001;
        // MusicUpdate uses the false result to end its fade-out.
        if (pBGMusicPlayer.volume > 0.001f)
		{
            pBGMusicPlayer.volume -= pDecreasedVolume;
            return true;
		}
		return false;
	}
	
    /// <summary>
    /// Activated track indices, loaded lazily on the first Update and then cached;
    /// RandomMusicPlayer reads a fresh list each time instead.
    /// </summary>
    List<int> musicsActivated;

    void Update()
    {
        if (musicsActivated == null)
        {
            musicsActivated = ProductsManager.Instance.GetGoodsIndexList(PlayerPrefsKeys.MusicsActivated);
        }

        // With no activated tracks, the music, its fades and the toggle button are all left
        // untouched.
        if (musicsActivated.Count > 0)
        {
            if (!GameManager.BGMusicOff)
            {
                // Normal play advances the rotation; during a scene change the music fades by
                // 0.005 per frame, and on pause it is paused and flagged so MusicUpdate can resume
                // it later.
                if (!Globals.Instance().thePlayerGroup.ShouldChangeScene && !GameManager.Paused)
                {
                    MusicUpdate(3, bgMusicPlayer2);
                }
                else
                {
                    if (Globals.Instance().thePlayerGroup.ShouldChangeScene)
                    {
                        VolumeDown(0.005f, bgMusicPlayer2);
                    }
                    if (GameManager.Paused)
                    {
                        _pausedSound = true;
                        bgMusicPlayer2.Pause();
                    }
                }

                // The toggle button is synced from GameManager.BGMusicOff on every frame, ON while
                // music is enabled.
                bgSoundButton.SetToggleState(UIState.ON);
            }
            else
            {
                bgSoundButton.SetToggleState(UIState.OFF);
            }
        }
    }

	/// <summary>
	/// Runs once per frame for one source. With pMaxTimesPlayed 3, a clip ends and restarts with
	/// _timesPlayed at 1, ends again and restarts at 2 while _musicChanged is raised so it fades
	/// out, and on the third end the counter resets and a new clip is picked. That new clip starts
	/// on the next frame, so each chosen clip plays twice.
	/// </summary>
	void MusicUpdate(int pMaxTimesPlayed, AudioSource pBGMusicPlayer)
	{
		if (_pausedSound) // This is here to prevent stutter after pause
		{
			_pausedSound = false; 
			// Resumes only once after a pause, and stays silent if a spare or strike sound is
			// playing so the music does not cover it.
			if (!IsPlayingSpareOrStrikeSound())
			{
				bgMusicPlayer2.Play();
			}
		}
		
		if (!pBGMusicPlayer.isPlaying) // Music isn't playing so: check if music has been played enough times to chance it OR randomize a music to be played
		{
			_timesPlayed++;
			if (_timesPlayed < pMaxTimesPlayed) //Not enough times played, so keep playing it
			{
				pBGMusicPlayer.Play();
                if (_timesPlayed == pMaxTimesPlayed - 1)//Music is going to be changed (fading flag up)
                {
                    _musicChanged = true;
                }
            }
            else//Enough times played, put flag down
            {
                _timesPlayed = 0;
                // RandomMusicPlayer only assigns the clip; the next frame sees the source idle and
                // plays it with _timesPlayed back at 1.
                RandomMusicPlayer(pBGMusicPlayer);
            }

        }
		else // Music is playing -> check for music change (fading), check for spare or strike sound playing, play it all normally again
		{
            if (_musicChanged && !IsPlayingSpareOrStrikeSound())
			{
                if (pBGMusicPlayer.time/pBGMusicPlayer.clip.length > _pointToBeginFadeOut) //Checks if last sound time for specific music
				{
                    // The step spreads 80% of the maximum volume over the fade window: for a 100 s
                    // clip the window is 25 s, so each second removes 0.8 × 0.2 / 25 = 0.0064,
                    // about 0.16 in total.
                    if (!VolumeDown(0.8f * Time.deltaTime * maxBGSoundVolume/(pBGMusicPlayer.clip.length * (1 - _pointToBeginFadeOut)), pBGMusicPlayer)) //Lower volume quickly to almost 0
					{
						_musicChanged = false; //Fade Out done
					}
				}
				// If a fade is still flagged while the next clip's first play runs, the volume is
				// raised back by 0.0025 per frame.
				if(_timesPlayed == 1)
                {
                    VolumeUp(0.0025f, pBGMusicPlayer); //Raise volume back to max
				}
			}
			// Spare and strike sounds duck the music by 0.01 per frame; while a fade-out is
			// flagged, the normal 0.05 fade-in is held back so the two do not fight.
			if (IsPlayingSpareOrStrikeSound()) // Is playing spare or strike sound, fade out music
			{
                VolumeDown(0.01f, pBGMusicPlayer);
            }
			else if (!_musicChanged) // Not changing music, fade in music
			{
                VolumeUp(0.05f, pBGMusicPlayer);
            }
        }
	}
	
	/// <summary>
	/// Picks a track index from 0 to 8, because Random.Range's integer upper bound is exclusive.
	/// The index must be in the activated list and, when more than one track is active, differ from
	/// the previous pick; the matching clip is then assigned. The loop always draws at least once
	/// more, because found starts false. With an empty list nothing changes.
	/// </summary>
	void RandomMusicPlayer(AudioSource pBGMusicPlayer)
	{
        int rand = Random.Range(0, 9);

        List<int> musicsActivated = ProductsManager.Instance.GetGoodsIndexList(PlayerPrefsKeys.MusicsActivated);

        if (musicsActivated.Count > 0)
        {
            bool found = false;
            while ((rand == _previousRand && musicsActivated.Count > 1) || !found)
            {
                rand = Random.Range(0, 9);
                found = false;

                foreach (int index in musicsActivated)
                {
                    if (rand == index)
                    {
                        found = true;
                        break;
                    }
                }
            }

            _previousRand = rand;

            // Index n maps to bgMusic(n + 1); the default case also covers 8.
            switch (rand)
            {

                case 0:
                    pBGMusicPlayer.clip = bgMusic1;
                    break;

                case 1:
                    pBGMusicPlayer.clip = bgMusic2;
                    break;

                case 2:
                    pBGMusicPlayer.clip = bgMusic3;
                    break;

                case 3:
                    pBGMusicPlayer.clip = bgMusic4;
                    break;

                case 4:
                    pBGMusicPlayer.clip = bgMusic5;
                    break;

                case 5:
                    pBGMusicPlayer.clip = bgMusic6;
                    break;

                case 6:
                    pBGMusicPlayer.clip = bgMusic7;
                    break;

                case 7:
                    pBGMusicPlayer.clip = bgMusic8;
                    break;

                case 8:
                default:
                    pBGMusicPlayer.clip = bgMusic9;
                    break;
            }
        }
		
	}
    
	//Plays the ball rolling sound
	public void BallRollingSound()
	{
        if (!GameManager.Paused)
        {
            // Once the ball's x leaves the ±0.4 band, a gutter clip is chosen once, with even odds
            // between the two. The speed branches are skipped while x stays outside the band.
            if (ball.position.x > 0.4f || ball.position.x < -0.4f) //Check if the ball has landed in a gutter
            {
                if (!_changedRollingSound)
                {
                    _changedRollingSound = true;
                    ballAudio.clip = (Random.value > 0.5) ? gutterSound1 : gutterSound2;
                }
            }
            else if (ball.rigidbody.velocity.sqrMagnitude > 6) //Check if the ball is going fast and change sound if it is
            {
                // Squared speed above 6 (speed above about 2.45) picks the fast clip and clears
                // the slow-ball achievement flag; anything slower picks the slow clip and sets the
                // flag.
                AchievementsManager.SlowBall = false;
                ballAudio.clip = fastSound;
            }
            else //Otherwise the ball is going slow
            {
                AchievementsManager.SlowBall = true;
                ballAudio.clip = slowSound;
            }

            //Play the sounds if the ball is moving
            if (ball.rigidbody.velocity.sqrMagnitude > 0.01 && !ball.audio.isPlaying)
            {
                // Playback starts only when squared speed exceeds 0.01 (speed above 0.1) and the
                // ball's own audio source is not already playing.
                ballAudio.Play();
            }
        }
    }

    //Plays a scoring sound
    public void ScoringSound() 
	{
        // Checks spare before strike and strike before split, so only the first matching case
        // runs.
        if (!GameManager.Paused)
        {
            //If spare
            if (Globals.Instance().thePlayerGroup.currentPlayer.currentFrame.IsSpare())
            {
                // A spare plays its sounds only when the frame has at most two rolls;
                // Random.Range(1, 3) yields 1 or 2, so each of the two clips is picked with even
                // odds.
                if (Globals.Instance().thePlayerGroup.currentPlayer.currentFrame.rolls.Count <= 2)
                {
                    this.PlayAnnouncerAudio((Random.Range(1, 3) == 1) ? voiceSpare1 : voiceSpare2);
                    soundPlayer.audio.clip = spareSound;
                    _playScoringSound = true;

                    crowdSoundPlayer.audio.clip = (Random.Range(1, 3) == 1) ? spareCrowdSound1 : spareCrowdSound2;
                    crowdSoundPlayer.audio.Play();
                }
            }
            else if (Globals.Instance().thePlayerGroup.currentPlayer.currentFrame.IsStrike()) //If strike
            {
                // Strike clips are chosen once until ChangedStrikeSound is cleared: Range(1, 4)
                // gives 1 to 3 for the voice and the effect, and Range(1, 3) gives 1 or 2 for the
                // crowd.
                if (!_changedStrikeSound)
                {
                    _random = Random.Range(1, 4);

                    switch (_random) //Pick strike voice that will be played
                    {
                        case 1:
                            this.PlayAnnouncerAudio(voiceStrike1);
                            break;
                        case 2:
                            this.PlayAnnouncerAudio(voiceStrike2);
                            break;
                        case 3:
                            this.PlayAnnouncerAudio(voiceStrike3);
                            break;
                    }

                    _changedStrikeSound = true;

                    _random = Random.Range(1, 4);

                    switch (_random) //Pick strike sound that will be played
                    {
                        case 1:
                            soundPlayer.audio.clip = strikeSound1;
                            break;
                        case 2:
                            soundPlayer.audio.clip = strikeSound2;
                            break;
                        case 3:
                            soundPlayer.audio.clip = strikeSound3;
                            break;
                    }

                    _random = Random.Range(1, 3);

                    switch (_random) //Pick crowd strike sound that will be played
                    {
                        case 1:
                            crowdSoundPlayer.audio.clip = strikeCrowdSound1;
                            break;
                        case 2:
                            crowdSoundPlayer.audio.clip = strikeCrowdSound2;
                            break;
                    }
                }

                // Set on every strike call, so later calls replay the clips already chosen.
                _playScoringSound = true;
            }
            else if (Globals.Instance().thePlayerGroup.currentPlayer.currentFrame.IsSplit()) //If split
            {
                // A split only plays the announcer here; the block below still runs if an earlier
                // spare or strike left the flag true.
                this.PlayAnnouncerAudio(voiceSplit);
            }

            if (_playScoringSound) //If it has to play a certain sound
            {

                // Clears the looping that PlayAudio may have set, so the scoring effect plays
                // once.
                soundPlayer.audio.loop = false;

                crowdSoundPlayer.audio.Play(); //Plays normally.
                // The delayed effect is skipped when the music source's volume is exactly 0, which
                // BGMusicChangeState sets when music is turned off.
                if (bgMusicPlayer2.volume != 0)
                {
                    soundPlayer.audio.Play((ulong)(delayInSeconds * _defaultOutputRate));
                }
                announcer.audio.Play();
            }
        }
	}

    public void ImpactSound()
    {
        // Range(1, 5) yields 1 to 4, one value per impact clip.
        _random = Random.Range(1, 5);

        switch (_random) //Pick impact sound that will be played
        {
            case 1:
                laneAudio.clip = impactSound1;
                break;
            case 2:
                laneAudio.clip = impactSound2;
                break;
            case 3:
                laneAudio.clip = impactSound3;
                break;
            case 4:
                laneAudio.clip = impactSound4;
                break;
        }

        laneAudio.Play(); //Play the impact sound
    }
	
	// Use this for initialization
	void Start () 
	{
	}

    /// <summary>
    /// Stops the ball and crowd sources, so they restart from the beginning on resume. Pauses the
    /// effect source and bgMusicPlayer1, so they continue where they left off. Flags stay true if
    /// this runs twice, and the ambient and pin sounds are always stopped.
    /// </summary>
    public void PauseAllSounds()
    {
        if (ballAudio.isPlaying)
        {
            _ballAudioPlaying = true;
            ballAudio.Stop();
        }

        if (soundPlayer.audio.isPlaying)
        {
            _soundPlayerPlaying = true;
            soundPlayer.audio.Pause();
        }


        if (bgMusicPlayer1.audio.isPlaying)
        {
            _bgMusicPlayerPlaying = true;
            bgMusicPlayer1.audio.Pause();
        }

        if (crowdSoundPlayer.audio.isPlaying)
        {
            _crowdSoundPlaying = true;
            crowdSoundPlayer.audio.Stop(); //Stop crowd cheering
        }

        bgAmbientSound.Stop();
        pinsManager.PausePinsSounds();
    }

    /// <summary>
    /// Restarts only the sources that PauseAllSounds flagged and clears each flag; ambient and pin
    /// sounds are restarted even without a prior pause.
    /// </summary>
    public void ResumeAllSounds()
    {
        if (_ballAudioPlaying)
        {
            _ballAudioPlaying = false;
            ballAudio.Play();
        }

        if (_soundPlayerPlaying)
        {
            _soundPlayerPlaying = false;
            soundPlayer.audio.Play();
        }

        if (_bgMusicPlayerPlaying)
        {
            _bgMusicPlayerPlaying = false;
            bgMusicPlayer1.audio.Play();
        }

        if (_crowdSoundPlaying)
        {
            _crowdSoundPlaying = false;
            crowdSoundPlayer.audio.Play();
        }

        bgAmbientSound.Play();
        pinsManager.ResumePinsSounds();
    }

    /// <summary>
    /// Flips the IsMute preference, treating a missing key as not muted, and mirrors it in the
    /// global AudioListener volume (1 or 0).
    /// </summary>
    public void ToggleMusic()
    {
        if (PlayerPrefs.GetInt(PlayerPrefsKeys.IsMute.ToString(), (int)PlayerPrefsIntValues.False) == (int)PlayerPrefsIntValues.True)
        {
            PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), (int)PlayerPrefsIntValues.False);
            AudioListener.volume = 1;
        }
        else
        {
            PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), (int)PlayerPrefsIntValues.True);
            AudioListener.volume = 0;
        }
    }

    public void PlayButtonSound(AudioClip soundName)
    {
        buttonSoundPlayer.clip = soundName;
        buttonSoundPlayer.Play();
    }

    /// <summary>
    /// Loops the clip on the shared effect source; ScoringSound turns looping off again before its
    /// own play.
    /// </summary>
    public void PlayAudio(AudioClip soundName)
    {
        soundPlayer.audio.loop = true;
        soundPlayer.audio.clip = soundName;
        soundPlayer.audio.Play();
    }

    /// <summary>
    /// Assigns the given clip before stopping, so the source ends up holding that clip whatever was
    /// playing.
    /// </summary>
    public void StopAudio(AudioClip soundName)
    {
        soundPlayer.audio.clip = soundName;
        soundPlayer.audio.Stop();
    }

    /// <summary>
    /// Replaces whatever the announcer source was playing and starts the new clip at once.
    /// </summary>
    public void PlayAnnouncerAudio(AudioClip soundName)
    {
        announcer.audio.clip = soundName;
        announcer.audio.Play();
    }

    /// <summary>
    /// Because the fields are static, every SoundManager construction reloads them for all code
    /// that reads them.
    /// </summary>
    void AddSoundNamesInHashmap()
    {
        // Each clip is loaded by name from Resources/Sounds; the collider scripts' clips are named after
        // their script (pinSoundA is PinColliderScript.soundA).
        gutterSound1 = (AudioClip)Resources.Load("Sounds/gutterSound1", typeof(AudioClip));
        gutterSound2 = (AudioClip)Resources.Load("Sounds/gutterSound2", typeof(AudioClip));
        fastSound = (AudioClip)Resources.Load("Sounds/fastSound", typeof(AudioClip));
        slowSound = (AudioClip)Resources.Load("Sounds/slowSound", typeof(AudioClip));
        strikeSound1 = (AudioClip)Resources.Load("Sounds/strikeSound1", typeof(AudioClip));
        strikeSound2 = (AudioClip)Resources.Load("Sounds/strikeSound2", typeof(AudioClip));
        strikeSound3 = (AudioClip)Resources.Load("Sounds/strikeSound3", typeof(AudioClip));
        strikeSound4 = (AudioClip)Resources.Load("Sounds/strikeSound4", typeof(AudioClip));
        strikeCrowdSound1 = (AudioClip)Resources.Load("Sounds/strikeCrowdSound1", typeof(AudioClip));
        strikeCrowdSound2 = (AudioClip)Resources.Load("Sounds/strikeCrowdSound2", typeof(AudioClip));
        spareSound = (AudioClip)Resources.Load("Sounds/spareSound", typeof(AudioClip));
        spareCrowdSound1 = (AudioClip)Resources.Load("Sounds/spareCrowdSound1", typeof(AudioClip));
        spareCrowdSound2 = (AudioClip)Resources.Load("Sounds/spareCrowdSound2", typeof(AudioClip));
        impactSound1 = (AudioClip)Resources.Load("Sounds/impactSound1", typeof(AudioClip));
        impactSound2 = (AudioClip)Resources.Load("Sounds/impactSound2", typeof(AudioClip));
        impactSound3 = (AudioClip)Resources.Load("Sounds/impactSound3", typeof(AudioClip));
        impactSound4 = (AudioClip)Resources.Load("Sounds/impactSound4", typeof(AudioClip));
        buttonGoSound = (AudioClip)Resources.Load("Sounds/buttonGoSound", typeof(AudioClip));
        buttonBackSound = (AudioClip)Resources.Load("Sounds/buttonBackSound", typeof(AudioClip));
        buttonGenericSound = (AudioClip)Resources.Load("Sounds/buttonGenericSound", typeof(AudioClip));
        gameEndSound = (AudioClip)Resources.Load("Sounds/gameEndSound", typeof(AudioClip));
        voiceSpare1 = (AudioClip)Resources.Load("Sounds/voiceSpare1", typeof(AudioClip));
        voiceSpare2 = (AudioClip)Resources.Load("Sounds/voiceSpare2", typeof(AudioClip));
        voiceSplit = (AudioClip)Resources.Load("Sounds/voiceSplit", typeof(AudioClip));
        voiceStrike1 = (AudioClip)Resources.Load("Sounds/voiceStrike1", typeof(AudioClip));
        voiceStrike2 = (AudioClip)Resources.Load("Sounds/voiceStrike2", typeof(AudioClip));
        voiceStrike3 = (AudioClip)Resources.Load("Sounds/voiceStrike3", typeof(AudioClip));
        bgMusic1 = (AudioClip)Resources.Load("Sounds/bgMusic1", typeof(AudioClip));
        bgMusic2 = (AudioClip)Resources.Load("Sounds/bgMusic2", typeof(AudioClip));
        bgMusic3 = (AudioClip)Resources.Load("Sounds/bgMusic3", typeof(AudioClip));
        bgMusic4 = (AudioClip)Resources.Load("Sounds/bgMusic4", typeof(AudioClip));
        bgMusic5 = (AudioClip)Resources.Load("Sounds/bgMusic5", typeof(AudioClip));
        bgMusic6 = (AudioClip)Resources.Load("Sounds/bgMusic6", typeof(AudioClip));
        bgMusic7 = (AudioClip)Resources.Load("Sounds/bgMusic7", typeof(AudioClip));
        bgMusic8 = (AudioClip)Resources.Load("Sounds/bgMusic8", typeof(AudioClip));
        bgMusic9 = (AudioClip)Resources.Load("Sounds/bgMusic9", typeof(AudioClip));
        PinColliderScript.soundA = (AudioClip)Resources.Load("Sounds/pinSoundA", typeof(AudioClip));
        PinColliderScript.soundB = (AudioClip)Resources.Load("Sounds/pinSoundB", typeof(AudioClip));
        PinColliderScript.soundC = (AudioClip)Resources.Load("Sounds/pinSoundC", typeof(AudioClip));
        PitColliderScript.soundA = (AudioClip)Resources.Load("Sounds/pitSoundA", typeof(AudioClip));
        PitColliderScript.soundB = (AudioClip)Resources.Load("Sounds/pitSoundB", typeof(AudioClip));
        GutterColiderScript.soundA = (AudioClip)Resources.Load("Sounds/gutterSoundA", typeof(AudioClip));
        GutterColiderScript.soundB = (AudioClip)Resources.Load("Sounds/gutterSoundB", typeof(AudioClip));
    }

    /// <summary>
    /// True only when the effect source holds the spare clip or one of the four strike clips and is
    /// playing it; an assigned clip that is not playing counts as false.
    /// </summary>
    bool IsPlayingSpareOrStrikeSound()
    {
        if (soundPlayer.audio.clip.Equals(spareSound) || soundPlayer.audio.clip.Equals(strikeSound1) || soundPlayer.audio.clip.Equals(strikeSound2) || soundPlayer.audio.clip.Equals(strikeSound3) || soundPlayer.audio.clip.Equals(strikeSound4))
        {
            if (soundPlayer.audio.isPlaying)
                return true;
            else
                return false;
        }
        return false;
    }

    /// <summary>
    /// Writes the IsMute preference that matches the sound button's state, saves it at once and
    /// sets the global listener volume; states other than ON and OFF change nothing.
    /// </summary>
    public void MuteChangeState()
    {
        Debug.Log("Toggling sound! soundButton.StateNum = " + soundButton.StateNum);
        switch (soundButton.StateNum)
        {
            case UIState.ON:
                {
                    PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), (int)PlayerPrefsIntValues.False);
                    PlayerPrefs.Save();

                    AudioListener.volume = 1;

                    break;
                }
            case UIState.OFF:
                {
                    PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), (int)PlayerPrefsIntValues.True);
                    PlayerPrefs.Save();

                    AudioListener.volume = 0;
                    break;
                }
        }
    }

    public UIStateToggleBtn soundButton;
    public UIStateToggleBtn bgSoundButton;
    /// <summary>
    /// Treats OFF as a request to turn music on and ON as a request to turn it off. Turning on also
    /// unmutes, marks the sound button ON and restores music to 0.2 and effects to 1. Turning off
    /// zeroes both volumes. Update reads GameManager.BGMusicOff and resyncs this button every
    /// frame.
    /// </summary>
    public void BGMusicChangeState()
    {
        Debug.Log("Toggling sound! soundButton.StateNum = " + soundButton.StateNum);


        if (bgSoundButton.StateNum == UIState.OFF)
        {            
            // The analytics event is sent only for players whose NewSoundTestGroup preference is
            // 1; an unset key reads as 0.
            if (PlayerPrefs.GetInt(PlayerPrefsKeys.NewSoundTestGroup.ToString()) == 1)
            {
                GoogleAnalyticsFacade.trackEvent("New Sound Testing", "Turning bg sound on", string.Empty, 0);
            }

            PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), (int)PlayerPrefsIntValues.False);
            PlayerPrefs.Save();
            soundButton.SetToggleState(UIState.ON);

            AudioListener.volume = 1;

            bgMusicPlayer2.volume = maxBGSoundVolume;
            soundPlayer.audio.volume = 1;

            GameManager.BGMusicOff = false;
            AudioListener.volume = 1;
        }
        
        if (bgSoundButton.StateNum == UIState.ON)
        {
            if (PlayerPrefs.GetInt(PlayerPrefsKeys.NewSoundTestGroup.ToString()) == 1)
            {
                GoogleAnalyticsFacade.trackEvent("New Sound Testing", "Turning bg sound off", string.Empty, 0);
            }

            GameManager.BGMusicOff = true;

            bgMusicPlayer2.volume = 0;
            soundPlayer.audio.volume = 0;
        }
    }
}
