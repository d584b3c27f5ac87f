/*
 * Tag kinds for emoji text; image is the only kind and is numbered 1, so a default value of 0
 * matches no member.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EmojiText
{
    public enum TagType
    {
        image=1,
    }
}
