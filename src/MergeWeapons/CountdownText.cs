/*
 * Shows the time left until a target set by SetTime as hh:mm:ss, refreshed once a second while
 * enabled. When the target passes it shows 00:00:00 and stops updating until SetTime is called
 * again.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using XLua;

namespace MergeWeapons
{
    [LuaCallCSharp]
    public class CountdownText : MonoBehaviour
    {
        private Text _clockText;
        private DateTime _targetTime;
        /// <summary>
        /// Set by SetTime and cleared when the countdown reaches zero; while it is false,
        /// UpdateClock leaves the text unchanged.
        /// </summary>
        private bool _timeSetted;
        private Coroutine _countDownCoroutine;

        void Awake()
        {
            _clockText = GetComponent<Text>();
            UpdateClock();
        }

        IEnumerator CountDownEnumerator()
        {
            while (true)
            {               
                yield return new WaitForSeconds(1f);
                UpdateClock();
            }
        }

        private void UpdateClock()
        {
            if (_timeSetted)
            {
                var toDateTime = DateTime.Now;
                var offsetSec = _targetTime - toDateTime;
                if (offsetSec.TotalSeconds <= 0)
                {
                    _clockText.text = "00:00:00";
                    _timeSetted = false;
                }
                else
                {
                    // hh is the hours part of the TimeSpan without its days, so 90000 seconds left
                    // (25 hours) shows as 01:00:00.
                    _clockText.text = offsetSec.ToString(@"hh\:mm\:ss");
                }
            }
        }


        /// <summary>
        /// The text is not refreshed here, so it changes at the next one-second tick; a zero or
        /// negative value then shows 00:00:00.
        /// </summary>
        public void SetTime(long addSecondsToNow)
        {
            var now = DateTime.Now;
            this._targetTime = now.AddSeconds(addSecondsToNow);
            _timeSetted = true;
        }

        private void OnEnable() { _countDownCoroutine = StartCoroutine(CountDownEnumerator()); }
        private void OnDisable()
        {
            if (_countDownCoroutine != null)
            {
                StopCoroutine(_countDownCoroutine);
                _countDownCoroutine = null;
            }
        }
    }
}
