using UnityEngine;

namespace ByteDance.Union
{
    /// <summary>
    /// OnSelected reports both the index and the text of the chosen option.
    /// </summary>
    public interface IDislikeInteractionListener
    {
        /// <summary>
        /// 选择后的回调
        /// </summary>
        void OnSelected(int position, string value);

        /// <summary>
        /// 点击取消的回调
        /// </summary>
        void OnCancel();
    }
}
