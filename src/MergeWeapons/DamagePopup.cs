/*
 * Animates one floating damage number. Setup picks size and colour by whether the hit was
 * critical, shows the critical background and starts a one-second timer with an initial velocity
 * of (2.1, 4.8). Update slows the motion every frame and grows the popup for the first half
 * second, then shrinks it. Once the timer runs out, it fades the text and hands the object to
 * AutoDestroyAnimEvent.
 */
using TMPro;
using UnityEngine;

namespace MergeWeapons
{
    public class DamagePopup : MonoBehaviour
    {
        public TextMeshPro textMesh;
        public GameObject cirticalBG;

        public Color normalHitColor;
        public Color criticalHitColor;

        public int normalHitFontSize = 4;
        public int criticalHitFontSize = 4;
        
        private AutoDestroyAnimEvent _autoDestroyAnimEvent;
        private Color _textColor;

        private float _disappearTimer;
        public Vector3 _moveVector;
        const float DISAPPEAR_TIMER_MAX = 1f;

        private void Awake()
        {
            _autoDestroyAnimEvent = GetComponent<AutoDestroyAnimEvent>();
        }

        public void Setup(double damageAmount, bool isCriticalHit)
        {
            textMesh.SetText(damageAmount.ToString());

            if ( ! isCriticalHit)
            {
                textMesh.fontSize = normalHitFontSize;

                _textColor = normalHitColor;
            }
            else
            {
                textMesh.fontSize = criticalHitFontSize;

                _textColor = criticalHitColor;
            }

            cirticalBG.SetActive(isCriticalHit);

            textMesh.color = _textColor;
            _disappearTimer = DISAPPEAR_TIMER_MAX;

            // The velocity decays by 6·deltaTime of itself each frame, so the popup slows quickly
            // toward a stop.
            _moveVector = new Vector3(0.35f, 0.8f) * 6f;
        }

        private void Update()
        {
            transform.position += _moveVector * Time.deltaTime;
            _moveVector -= _moveVector * 6f * Time.deltaTime;

            // With a scale speed of 1 per second, the popup grows by about 0.5 until the
            // half-second mark, then shrinks by 1 per second from there on, including during the
            // fade.
            if (_disappearTimer > DISAPPEAR_TIMER_MAX *.5f)
            {
                var scaleSpeed = 1f;
                transform.localScale += Vector3.one * scaleSpeed * Time.deltaTime;
            }
            else
            {
                var scaleSpeed = 1f;
                transform.localScale -= Vector3.one * scaleSpeed * Time.deltaTime;
            }

            _disappearTimer -= Time.deltaTime;
            if (_disappearTimer < 0)
            {
                var disappearSpeed = 3f;
                // At 3 per second, an alpha starting at 1 falls below 0 about 0.33 s after the
                // timer expires, roughly 1.33 s after Setup.
                _textColor.a -= disappearSpeed * Time.deltaTime;
                textMesh.color = _textColor;
                if (_textColor.a < 0)
                {
                    // The timer and velocity are reset before handing the object on, so the fade
                    // branch does not keep running on later frames.
                    _disappearTimer = DISAPPEAR_TIMER_MAX;

                    _moveVector = Vector3.zero;

                    _autoDestroyAnimEvent.OnAnimAutoDestroy();
                }
            }
        }
    }
}
