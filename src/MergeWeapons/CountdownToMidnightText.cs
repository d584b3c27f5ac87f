/*
 * Shows the time left until the next local midnight as hh:mm:ss; the text is set in Awake and
 * refreshed once a second while enabled.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace MergeWeapons
{
    public class CountdownToMidnightText : MonoBehaviour
    {
        private Text _clockText;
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
            var now = DateTime.Now;
            // Adding a day and then removing its time of day gives the start of tomorrow: at
            // 22:15:30 this is midnight, which leaves 01:44:30.
            var midnight = now.AddDays(1);
            midnight = midnight.Subtract(midnight.TimeOfDay);
            var offsetSec = midnight - now;
            _clockText.text = offsetSec.ToString(@"hh\:mm\:ss");
        }

        /// <summary>
        /// The coroutine starts on each enable and stops on disable, so the clock does not tick
        /// while disabled; after re-enabling, the text updates again a second later.
        /// </summary>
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
