/*
 * A feedback step that sends a sound request instead of playing audio. When it is active and has a
 * non-empty SfxPath, it picks a volume and a pitch, each uniformly within its min–max range, and
 * sends them with the path under EVENT_PLAY_AUDIO. Playback is left to whatever handles that
 * message.
 */
using com.ootii.Messages;
using UnityEngine;
using MoreMountains.Feedbacks;

namespace MergeWeapons
{
    [AddComponentMenu("")]
    [FeedbackPath("Sounds/PlayAudioEx")]
    [FeedbackHelp("实例化播放音乐，通过发送消息，不执行具体的实例化逻辑")]
    public class FeedbackPlayAudioEx : MMFeedback
    {
        [Header("Sound")]
        public string SfxPath;
        
        [Header("Volume")]
        public float MinVolume = 1f;
        public float MaxVolume = 1f; 
        [Header("Pitch")]
        public float MinPitch = 1f; 
        public float MaxPitch = 1f;

        protected override void CustomPlayFeedback(Vector3 position, float attenuation = 1.0f)
        {
            if ((Active == false) || (SfxPath.Length <= 0))
            {
                return;
            }
            
            // With the default bounds of 1 and 1, both values are always exactly 1.
            float volume = Random.Range(MinVolume, MaxVolume);
            float pitch = Random.Range(MinPitch, MaxPitch);

            var e = new FeedbackPlayAudioEvent()
            {
                volume = volume,
                pitch = pitch,
                SfxPath = SfxPath,
            };
            MessageDispatcher.SendMessage(transform.gameObject, FeedbackMessages.EVENT_PLAY_AUDIO, e, 0);
        }
    }
}
