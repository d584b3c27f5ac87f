/*
 * Drives a character's Animator and tints its mesh through a MaterialPropertyBlock. Play methods
 * start named animator states. Overloads that take callbacks store them so that OnHitAnim,
 * OnAttackAnimEnd and OnDeadAnimEnd, invoked by animation events, fire them at the right frame.
 * Tinting flashes a color whose alpha decays to zero, then reverts to white. Fading lowers alpha
 * along FadeCurve to full transparency, then calls an optional callback. Because the block is
 * applied to the renderer, color changes leave the shared material asset untouched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MergeWeapons
{
    public class CharacterBase : MonoBehaviour
    {
        private Animator _animator;
        private MeshRenderer _meshRender;
        Color _materialTintColor;
        /// <summary>
        /// One block is reused for every color write, and _tintPropertyID points at the shader's
        /// _Color property.
        /// </summary>
        MaterialPropertyBlock _tintMPB;
        int _tintPropertyID;
        
        private static int moveAnimHash = Animator.StringToHash("Move");

        [Header("Fade Speed")] public AnimationCurve FadeCurve = new AnimationCurve(new Keyframe[]
            { new Keyframe(0, 0), new Keyframe(1, 1) });

        /// <summary>
        /// Alpha drops by FadeSpeed per second, so the default of 10 fades out in about 0.1 s.
        /// </summary>
        public float FadeSpeed = 10;

        #region Time Scale Animation
        public delegate void OnAttackAnimComplete();

        public delegate void OnAttackHit();

        public delegate void OnDead();

        public delegate void OnFaded();
        /// <summary>
        /// Callbacks are held until the matching animation event fires. They are never cleared
        /// after firing, and each Play call that takes callbacks replaces them.
        /// </summary>
        private OnAttackAnimComplete _onAttackAnimComplete;
        private OnAttackHit _onAttackHit;
        private OnDead _onDead;
        private OnFaded _onFaded;
        #endregion

        private void Awake()
        {
            _animator = GetComponent<Animator>();
            _meshRender = GetComponent<MeshRenderer>();

            _tintPropertyID = Shader.PropertyToID("_Color");
            _tintMPB = new MaterialPropertyBlock();
            _tintMPB.SetColor(_tintPropertyID, Color.white);
            _meshRender.SetPropertyBlock(_tintMPB);

        }

        void Update()
        {
        }

        public void SetAnimSpeed(float speedMultiple)
        {
            _animator.speed = speedMultiple;
        }

        public void ResetTintColor()
        {
            _tintMPB.SetColor(_tintPropertyID, Color.white);
            _meshRender.SetPropertyBlock(_tintMPB);
        }

        public void SetColorTint(Color color)
        {
            _materialTintColor = color;
            StartCoroutine(TintCoroutine());
        }

        public void SetFade(System.Action onFaded)
        {
            // A null callback leaves any previously stored one in place.
            if(onFaded != null){
                _onFaded = ()=>
                {
                    onFaded();
                };
            }
            StartCoroutine(FadeCoroutine());
        }

        IEnumerator TintCoroutine()
        {
            // Alpha falls at 10 per second, so a color with alpha 1 fades over about 0.1 s, and
            // then the tint resets to white.
            while (_materialTintColor.a > 0)
            {
                var tintSpeed = 10f;
                _materialTintColor.a -= tintSpeed * Time.deltaTime;
                _tintMPB.SetColor(_tintPropertyID, _materialTintColor);
                _meshRender.SetPropertyBlock(_tintMPB);
                yield return null;
            }
            _tintMPB.SetColor(_tintPropertyID, Color.white);
            _meshRender.SetPropertyBlock(_tintMPB);
        }

        IEnumerator FadeCoroutine()
        {
            float alpha = 1;
            while (alpha > 0)
            {
                alpha -= Time.deltaTime * FadeSpeed;
                // Clamped at zero so FadeCurve is never evaluated below its first key.
                alpha = System.Math.Max(alpha, 0);
                // With the default linear curve the output equals the linear alpha; a custom curve
                // reshapes the fade.
                var newAlpha = FadeCurve.Evaluate(alpha);
                _tintMPB.SetColor(_tintPropertyID, new Color(1, 1, 1, newAlpha));
                _meshRender.SetPropertyBlock(_tintMPB);
                yield return null;
            }

            // Forces full transparency even if the curve's value at zero is not zero.
            _tintMPB.SetColor(_tintPropertyID, new Color(1, 1, 1, 0));
            _meshRender.SetPropertyBlock(_tintMPB);

            if(_onFaded != null){
                _onFaded();
            }
        }

        public void PlayAnimMove()
        {
            // Skipped when the controller has no Move state on layer 0.
            if (_animator.HasState(0, moveAnimHash))
            {
                _animator.Play("Move");
            }
        }

        public void StopAnimMove()
        {
            if (_animator.HasState(0, moveAnimHash))
            {
                // Sets a bool parameter named Move rather than playing another state.
                _animator.SetBool("Move", false);
            }
        }

        public void PlayAnimIdle()
        {
            _animator.Play("Idle");
        }

        public void PlayAnimDead(System.Action onComplete)
        {
            if (onComplete != null)
            {
                _onDead = () =>
                {
                    onComplete();
                };
            }

            _animator.Play("Dead");
        }

        public void PlayAnimAttack(System.Action onHit, System.Action onComplete)
        {
            // The wrappers call onHit and onComplete without null checks, so both must be non-null
            // when the events fire.
            _onAttackHit = () =>
            {
                onHit();
            };

            _onAttackAnimComplete = () =>
            {
                onComplete();
            };

            _animator.Play("Attack");
        }

        public void PlayAnimAttack(string attackAnimName, System.Action onHit, System.Action onComplete)
        {
            _onAttackHit = () =>
            {
                onHit();
            };

            _onAttackAnimComplete = () =>
            {
                onComplete();
            };

            _animator.Play(attackAnimName);

        }

        /// <summary>
        /// These overloads play a state without touching the stored callbacks, so events fire
        /// whichever callbacks were set last.
        /// </summary>
        public void PlayAnimAttack()
        {
            _animator.Play("Attack");
        }

        public void PlayAnimHit()
        {
            _animator.Play("Hit");
        }

        public void PlayAnimAttack(string attackAnimName)
        {
            _animator.Play(attackAnimName);
        }



        // will be called by anim 
        public void OnHitAnim()
        {
            if (_onAttackHit != null)
                _onAttackHit();
        }

        public void OnAttackAnimEnd()
        {
            if (_onAttackAnimComplete != null)
                _onAttackAnimComplete();
        }

        public void OnDeadAnimEnd()
        {
            if (_onDead != null)
            {
                _onDead();
            }
        }

        public void SetOrderInLayer(int order)
        {
            _meshRender.sortingOrder = order;
        }
    }
}
