/*
 * Plays background music on this object's AudioSource and short effects and voice lines on
 * gamePlayEffectsSource, but only while the stored sound preference is 1. Effects are chosen
 * indirectly: callers set a SoundState on GameManager, then call PlaySound, which dispatches on
 * that state. The button-with-additional path chains two sounds. It plays the click, waits nearly
 * its full length in a coroutine, then switches the state to VOICE_ROTATIO and calls PlaySound
 * again. One persistent instance comes from SingeltonBase.
 */
using UnityEngine;
using System.Collections;
using System;

public class SoundManager : SingeltonBase <SoundManager> {
    /// <summary>
    /// Selectors for PlayBgMusic; any other value replays whatever clip is already assigned.
    /// </summary>
    public const int MUSIC_TYPE_GAME_PLAY = 1;
    public const int MUSIC_TYPE_MENU = 2;
    public enum Fade
    {
        In,
        Out
    }

    public AudioSource gamePlayEffectsSource;
    public AudioClip buttonClickSound;
    public AudioClip CrossEnemySound, CollideSound, GamePlaySound, MenuSound, BatteryCurrencySound, PowerUpSound;

    public AudioClip Voice_Amazing, Voice_Astounding, Voice_Awesome, Voice_Cool, Voice_Good, Voice_Great, Voice_Nice, Voice_Rotatio, Voice_Speeding_Up, Voice_Striking;

    /// <summary>
    /// Candidates for randomVoice; a new member also needs a matching case in playVoiceSound, or it
    /// plays nothing.
    /// </summary>
    public enum VoiceState{
        VOICE_AMAZING,
        VOICE_ASTOUNDING,
        VOICE_AWESOME,
        VOICE_COOL,
        VOICE_GOOD,
        VOICE_GREAT,
        VOICE_NICE,
        VOICE_STRIKING
    };

    void Start () {}
    void Update () {}

    

    #region
    public void musicFader (float fadeTime, Fade pFade) {
        StartCoroutine(FadeAudio(fadeTime, pFade));
    }
    /// <summary>
    /// Advances a 0-to-1 progress by deltaTime/timer each step and lerps the volume from start to
    /// end, so with timer 1 the volume goes from silent to full in about a second; Mathf.Lerp
    /// clamps the last overshoot past 1.
    /// </summary>
    IEnumerator FadeAudio(float timer, Fade fadeType)
    {
        float start = fadeType == Fade.In ? 0 : 1;
        float end = fadeType == Fade.In ? 1 : 0;
        float vol = 0.0f;
        float step = 1f/timer;
        while (vol <= 1.0)
        {
            vol += step * Time.deltaTime;
            GetComponent<AudioSource>().volume = Mathf.Lerp(start, end, vol);
            yield return new WaitForSeconds(step * Time.deltaTime);
        }
    }
    #endregion

    public void PlayBgMusic(bool pPlay, int pMusicType)
    {
    PlayBgMusic(pPlay, false, pMusicType);
    }
    public void PlayBgMusic(bool pPlay, bool isPause, int pMusicType) {
        // With sound turned off, every call stops the music, whatever the arguments.
        if (GamePrefManager.getPrefSound ("prefSound") == 1) {
            if (GetComponent<AudioSource> () != null) {
                if (pPlay) {

                    switch (pMusicType) {
                    case MUSIC_TYPE_GAME_PLAY:
                        GetComponent<AudioSource>().clip = GamePlaySound;
                        GetComponent<AudioSource> ().volume = 1f;
                        break;
                    case MUSIC_TYPE_MENU:
                        GetComponent<AudioSource>().clip = MenuSound;
                        // Menu music fades in from volume 0, while game play music is set to full
                        // volume at once.
                        musicFader(1f, Fade.In);
                        break;
                    }
                    GetComponent<AudioSource> ().Play ();
                } else {
                    if (isPause) {
                        GetComponent<AudioSource> ().Pause ();
                    } else {
                        GetComponent<AudioSource> ().Stop ();
                    }
                }
            }
        }else{
            GetComponent<AudioSource> ().Stop ();
        }
    }

    public void PlaySound() {
        /* singelton State get */
        if (GamePrefManager.getPrefSound ("prefSound") == 1) {
            if(gamePlayEffectsSource != null){
                // Reads the state held by GameManager, so SetSoundState must come before this
                // call; GAME_PLAY_SOUND plays nothing here.
                switch (GameManager.Instance.GetSoundState ()) {
                case GameManager.SoundState.GAME_PLAY_SOUND:
                    break;
                case GameManager.SoundState.CROSS_ENEMY_SOUND:
	                PlayCrossEnemySound ();
	                break;
                case GameManager.SoundState.COLLIDE_SOUND:
	                PlayCollideSound ();
	                break;
                case GameManager.SoundState.BUTTON_SOUND:
	                PlayButtonSound ();
	                break;
                case GameManager.SoundState.VOICE_ROTATIO:
                    gamePlayEffectsSource.PlayOneShot(Voice_Rotatio);
	                break;
                case GameManager.SoundState.VOICE_SPEEDING_UP:
                    gamePlayEffectsSource.PlayOneShot(Voice_Speeding_Up);
	                break;
                case GameManager.SoundState.VOICE_RANDOM:
	                playVoiceSound ();
	                break;
                case GameManager.SoundState.POWERUP_SOUND:
                    gamePlayEffectsSource.PlayOneShot(PowerUpSound);
	                break;
                case GameManager.SoundState.BATTERY_CURRENCY_SOUND:
                    gamePlayEffectsSource.PlayOneShot(BatteryCurrencySound);
	                break;
                case GameManager.SoundState.BUTTON_WITH_ADDITIONAL_SOUND:
	                PlayButtonWithAdditionalSound ();
	                break;
                }
            }
        }
    }
    
    #region
    //http://forum.unity3d.com/threads/how-can-i-get-a-random-enum-value.66621/
    public VoiceState randomVoice () {
        // Picks each of the eight VoiceState values with equal chance; the upper bound of Next is
        // exclusive, so values.Length is a valid limit.
        Array values = System.Enum.GetValues(typeof(VoiceState));
        System.Random randCounter = new System.Random();
        return (VoiceState)values.GetValue(randCounter.Next(values.Length));
    }
    public void playVoiceSound () {
        // hardcode here enum
        switch (randomVoice()) {
        case VoiceState.VOICE_AMAZING:
                gamePlayEffectsSource.PlayOneShot (Voice_Amazing);
            break;
        case VoiceState.VOICE_ASTOUNDING:
                gamePlayEffectsSource.PlayOneShot (Voice_Astounding);
            break;
        case VoiceState.VOICE_AWESOME:
                gamePlayEffectsSource.PlayOneShot (Voice_Awesome);
            break;
        case VoiceState.VOICE_COOL:
                gamePlayEffectsSource.PlayOneShot (Voice_Cool);
            break;
        case VoiceState.VOICE_GOOD:
                gamePlayEffectsSource.PlayOneShot (Voice_Good);
            break;
        case VoiceState.VOICE_GREAT:
                gamePlayEffectsSource.PlayOneShot (Voice_Great);
            break;
        case VoiceState.VOICE_NICE:
                gamePlayEffectsSource.PlayOneShot (Voice_Nice);
            break;
        case VoiceState.VOICE_STRIKING:
                gamePlayEffectsSource.PlayOneShot (Voice_Striking);
            break;
        }
    }
    #endregion
    private void PlayGamePlayMusic () {
        GetComponent<AudioSource> ().clip = GamePlaySound;
        GetComponent<AudioSource> ().Play ();
    }
    private void PlayCrossEnemySound () {
        if (gamePlayEffectsSource != null) {
            gamePlayEffectsSource.PlayOneShot (CrossEnemySound);
        }
    }
    private void PlayCollideSound () {
        // Stops the background music rather than pausing it, then plays the collision clip.
        PlayBgMusic (false, MUSIC_TYPE_GAME_PLAY);
        if (gamePlayEffectsSource != null) {
            gamePlayEffectsSource.PlayOneShot (CollideSound);
        }
    }
    private void PlayButtonSound () {
        if (gamePlayEffectsSource != null) {
            gamePlayEffectsSource.PlayOneShot (buttonClickSound);
        }
    }
    private void PlayButtonWithAdditionalSound () {
        if (gamePlayEffectsSource != null) {
            PlaySoundWithCallback (buttonClickSound,AudioFinished);
        }
    }

    public delegate void AudioCallback();
    /// <summary>
    /// Needs gamePlayEffectsSource to be set. The callback runs SOUND_PLAY_ELIMINATION_TIME seconds
    /// before the clip ends, so a 0.5 s clip with 0.1 there fires after 0.4 s.
    /// </summary>
    public void PlaySoundWithCallback (AudioClip clip, AudioCallback callback) {
        gamePlayEffectsSource.PlayOneShot (clip);
        StartCoroutine(DelayedCallback(clip.length-RotatioConstants.SOUND_PLAY_ELIMINATION_TIME, callback));
    }
    IEnumerator DelayedCallback(float time, AudioCallback callback)
    {
        yield return new WaitForSeconds(time);    
        callback();
    }

    /// <summary>
    /// Runs after the click delay and goes back through PlaySound, so the voice still depends on
    /// the sound preference at that moment.
    /// </summary>
    private void AudioFinished()
    {
        GameManager.Instance.SetSoundState (GameManager.SoundState.VOICE_ROTATIO);
        PlaySound ();
    }
}
