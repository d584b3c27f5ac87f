/*
 * A feedback step that does not spawn anything itself. When it is active and has a prefab, it
 * packs the prefab, the play position and the offset into an event and sends it through
 * MessageDispatcher with no delay. Whatever handles EVENT_INSTANTIATE_VFX does the spawning.
 */
using UnityEngine;
using com.ootii.Messages;
using MoreMountains.Feedbacks;

namespace MergeWeapons
{
    [AddComponentMenu("")]
    [FeedbackPath("GameObject/Instantiate VFX")]
    [FeedbackHelp("实例化特效反馈扩展，通过发送消息，不执行具体的实例化逻辑")]
    public class FeedbackInstantiateVFX : MMFeedback
    {
        [Header("Instantiate Object")] 
        public GameObject VfxToInstantiate;
        public Vector3 VfxPositionOffset = Vector3.zero;

        protected override void CustomPlayFeedback(Vector3 position, float attenuation = 1.0f)
        {
            if ((Active == false) || (VfxToInstantiate == null))
            {
                return;
            }

            var e = new FeedbackInstantiateVfxEvent()
            {
                position =  position,
                VfxToInstantiate = VfxToInstantiate,
                VfxPositionOffset  = VfxPositionOffset,
            };
            MessageDispatcher.SendMessage(transform.gameObject, FeedbackMessages.EVENT_INSTANTIATE_VFX, e, 0);
        }
    }
}
