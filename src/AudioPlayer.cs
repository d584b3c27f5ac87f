/*
 * Plays music and sound effects through pooled child GameObjects, each carrying an AudioSource.
 * Play takes a node from the matching idle queue, or creates one under this transform, sets it up
 * with a clip from BundleMgr and adds it to the playing list. Every frame, Update moves nodes
 * whose source has stopped back to their queue. Init must run before Update or any play call
 * because it creates the four collections, and ReleaseAll destroys the nodes and nulls them again.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioPlayer:MonoBehaviour
{
    /// <summary>
    /// Stored volumes are applied to each new source in Play and to sources already playing when
    /// they change; both default to 1.
    /// </summary>
    protected float _musicVolume = 1f;
    protected float _efxVolume = 1f;
    /// <summary>
    /// Idle nodes ready for reuse; the playing lists hold nodes handed out by Play until they stop
    /// or are stopped.
    /// </summary>
    protected Queue<GameObject> musciQueue;
    protected Queue<GameObject> efxQueue;
    protected List<GameObject> playingMusicList;
    protected List<GameObject> playingEfxList;

    public void Init()
    {
        musciQueue = new Queue<GameObject>();
        efxQueue = new Queue<GameObject>();
        playingMusicList = new List<GameObject>();
        playingEfxList = new List<GameObject>();
    }
    void Update()
    {
        if (playingMusicList.Count > 0)
        {
            // Walks backwards so RemoveAt does not shift unvisited entries: with three nodes,
            // removing index 2 leaves indices 0 and 1 in place.
            for (int i = playingMusicList.Count - 1; i >= 0; i--)
            {
                GameObject obj = playingMusicList[i];
                AudioSource audioSource = obj.GetComponent<AudioSource>();
                // A looping source keeps playing, so looping music stays in the list until
                // StopMusic or StopAll.
                if (!audioSource.isPlaying)
                {
                    playingMusicList.RemoveAt(i);
                    musciQueue.Enqueue(obj);
                }
            }
        }
        if (playingEfxList.Count > 0)
        {
            for (int i = playingEfxList.Count - 1; i >= 0; i--)
            {
                GameObject obj = playingEfxList[i];
                AudioSource audioSource = obj.GetComponent<AudioSource>();
                if (!audioSource.isPlaying)
                {
                    playingEfxList.RemoveAt(i);
                    efxQueue.Enqueue(obj);
                }
            }
        }
    }
    public void SetMusciVolume(float t)
    {
        _musicVolume = t;
        if (playingMusicList.Count > 0)
        {
            for (int i = 0; i < playingMusicList.Count; i++)
            {
                GameObject obj = playingMusicList[i];
                AudioSource audioSource = obj.GetComponent<AudioSource>();
                // Only sources that are playing are changed; a node picks up the stored value the
                // next time Play sets it up.
                if (audioSource.isPlaying) audioSource.volume = _musicVolume;
            }
        }
    }
    public void SetEfxVolume(float t)
    {
        _efxVolume = t;
        // Zero effect volume stops and recycles every effect instead of just muting it; effects
        // started later still begin at volume 0.
        if (_efxVolume == 0)
        {
            StopAllEfx();
            return;
        }
        if (playingEfxList.Count > 0)
        {
            for (int i = 0; i < playingEfxList.Count; i++)
            {
                GameObject obj = playingEfxList[i];
                AudioSource audioSource = obj.GetComponent<AudioSource>();
                if (audioSource.isPlaying) audioSource.volume = _efxVolume;
            }
        }
    }
    public void PlayMusic(string resPath,bool isLoop = true, float delayTime = 0f)
    {
        Play(resPath, isLoop, PlayAudioType.Music, delayTime);
    }
    public void PlayEfx(string resPath, float delayTime = 0f)
    {
        Play(resPath, false, PlayAudioType.Efx, delayTime);
    }
    /// <summary>
    /// Stops every music node, not only the most recent one.
    /// </summary>
    public void StopMusic()
    {
        StopAllMusic();
    }
    public void StopAllEfx()
    {
        for (int i = playingEfxList.Count - 1; i >= 0; i--)
        {
            GameObject obj = playingEfxList[i];
            AudioSource audioSource = obj.GetComponent<AudioSource>();
            audioSource.Stop();
            playingEfxList.RemoveAt(i);
            efxQueue.Enqueue(obj);
        }
    }

    private void Play(string resPath, bool isLoop = true, PlayAudioType audioType = PlayAudioType.Music, float delayTime = 0f)
    {
        AudioClip clip = BundleMgr.Instance.LoadAudioClip(resPath);
        // A missing clip, including every call in DESIGN mode where LoadAudioClip returns null,
        // makes the call do nothing.
        if (clip == null)
        {
            return;
        }
        Queue<GameObject> queue = audioType == PlayAudioType.Music ? musciQueue : efxQueue;
        List<GameObject> playingList = audioType == PlayAudioType.Music ? playingMusicList : playingEfxList;
        UnityEngine.GameObject obj = null;
        if(queue.Count>0){
            obj = queue.Dequeue();
        }else{
            obj = new UnityEngine.GameObject("AudioNode");
            obj.transform.SetParent(transform);
        }
        // Reused nodes already carry a source and new nodes need one, so this call covers both.
        AudioSource audioSource = API.AddOrGetComponent<AudioSource>(obj);
        audioSource.clip = clip;
        audioSource.volume = audioType == PlayAudioType.Music ? _musicVolume : _efxVolume;
        audioSource.loop = isLoop;
        // PlayDelayed takes its delay in seconds, so 0.5 starts the clip half a second later.
        audioSource.PlayDelayed(delayTime);
        playingList.Add(obj);
    }
    private void StopAllMusic()
    {
        for (int i=playingMusicList.Count-1;i>=0;i--){
            GameObject obj = playingMusicList[i];
            AudioSource audioSource = obj.GetComponent<AudioSource>();
            audioSource.Stop();
            playingMusicList.RemoveAt(i);
            musciQueue.Enqueue(obj);
        }
    }

    public void StopAll()
    {
        StopAllMusic();
        StopAllEfx();
    }
    /// <summary>
    /// StopAll first moves every playing node into the queues, so draining the queues reaches all
    /// nodes. Afterwards the collections are null, and Init must run again before any other call.
    /// </summary>
    public void ReleaseAll()
    {
        StopAll();
        playingMusicList.Clear();
        playingMusicList = null;
        playingEfxList.Clear();
        playingEfxList = null;
        while (musciQueue.Count > 0)
        {
            GameObject n = musciQueue.Dequeue();
            // Nodes Unity has already destroyed compare equal to null and are skipped.
            if (n != null) Destroy(n);
        }
        musciQueue.Clear();
        musciQueue = null;

        while (efxQueue.Count > 0)
        {
            GameObject n = efxQueue.Dequeue();
            if (n != null) Destroy(n);
        }
        efxQueue.Clear();
        efxQueue = null;
    }
}
