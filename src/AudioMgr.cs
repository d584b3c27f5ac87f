/*
 * A lazily created facade that owns one persistent AudioPlayer GameObject and forwards music and
 * sound-effect calls to it. It also listens for the play-audio message and plays that message's
 * SfxPath as an effect. Release tears the player down and clears the instance, so the next
 * Instance access builds a fresh player and registers the listener again.
 */
using MergeWeapons;
using UnityEngine;

public class AudioMgr
{
    private static bool _isRelease = true;
    private static AudioMgr _instance = null;
    public static AudioMgr Instance
    {
        get
        {
            // _isRelease starts true, so the first access, and the first after Release, create the
            // player before the instance that forwards to it.
            if (_isRelease) Init();
            if (_instance == null) _instance = new AudioMgr();
            return _instance;
        }
    }

    private static AudioPlayer audioPlayer;
    /// <summary>
    /// The listener is added when the instance is created: first use, and first use after Release.
    /// </summary>
    private AudioMgr() { com.ootii.Messages.MessageDispatcher.AddListener(FeedbackMessages.EVENT_PLAY_AUDIO, OnPlayAudio); }
    private static void Init()
    {
        audioPlayer = new GameObject("AudioPlayer").AddComponent<AudioPlayer>();
        audioPlayer.Init();
        // Kept across scene loads so that playing music and pooled nodes survive scene changes.
        GameObject.DontDestroyOnLoad(audioPlayer);
        _isRelease = false;
    }

    public void SetMusciVolume(float t){audioPlayer.SetMusciVolume(t);}
    public void SetEfxVolume(float t) { audioPlayer.SetEfxVolume(t); }
    public void PlayMusic(string resPath, bool isLoop = true, float delayTime = 0f) { audioPlayer.PlayMusic(resPath, isLoop, delayTime); }
    public void PlayEfx(string resPath, float delayTime = 0f) { audioPlayer.PlayEfx(resPath, delayTime); }
    public void StopMusic() { audioPlayer.StopMusic(); }
    public void StopAllEfx() { audioPlayer.StopAllEfx(); }
    /// <summary>
    /// Stops and destroys every pooled node, then the player object; the listener goes away with
    /// the instance, so each instance registers it exactly once.
    /// </summary>
    public void Release(){
        audioPlayer.ReleaseAll();
        GameObject.Destroy(audioPlayer.gameObject);
        audioPlayer = null;
        _isRelease = true;
        com.ootii.Messages.MessageDispatcher.RemoveListener(FeedbackMessages.EVENT_PLAY_AUDIO, OnPlayAudio);
        _instance = null;
    }

    public void OnPlayAudio(com.ootii.Messages.IMessage rMessage)
    {
        // The cast expects Data to be a FeedbackPlayAudioEvent; any other payload throws
        // InvalidCastException.
        FeedbackPlayAudioEvent e = (FeedbackPlayAudioEvent)rMessage.Data;
        PlayEfx(e.SfxPath);
    }
}
