/*
 * Message names shared by feedback senders and their handlers, matched by exact string.
 */
using UnityEngine;

namespace MergeWeapons
{
    public class FeedbackMessages
    {
        public static readonly string EVENT_INSTANTIATE_VFX = "InstantiateVfx";
        public static readonly string EVENT_PLAY_AUDIO = "PlayAudio";
    }
}
