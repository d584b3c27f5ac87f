/*
 * Scrolls a background leftward every frame and snaps it back to its start position after it
 * travels a sprite's width, which makes an endless loop. The speed is the base speed times a
 * multiplier, and hero running messages received while the component is enabled drive both. A stop
 * message zeroes the base speed, a start message restores it and sets the multiplier, and a
 * speed-change message alters only the multiplier. Start measures the sprite and starts the scroll
 * coroutine, but the background stays still until the first start message arrives.
 */
using System.Collections;
using System.Collections.Generic;
using com.ootii.Messages;
using UnityEngine;
using UnityEngine.UI;

namespace MergeWeapons
{
    public class BackgroundMove : MonoBehaviour
    {
        /// <summary>
        /// 传入图片的速度
        /// </summary>
        private float CurMoveSpeed = 1f;

        public float OriginalMoveSpeed = 1f;

        /// <summary>
        /// Scales CurMoveSpeed. Start and speed-change messages set it, so it can change while a
        /// stopped background stays stopped.
        /// </summary>
        private float _moveSpeedMultiple = 1f;

        public SpriteRenderer bgSprite;

        private Vector3 _originalPos = Vector3.zero;
        private float _bgSpriteWidth = 0;

        private float _moveMinPosX;

        private void Awake()
        {

        }

        // Use this for initialization
        void Start()
        {
            _originalPos = transform.position;

            CurMoveSpeed = OriginalMoveSpeed;
            _bgSpriteWidth = bgSprite.bounds.size.x;
            // The left limit is the start X minus the sprite's world width divided by its world X
            // scale; for example, a width of 20 at scale 2 gives start X minus 10.
            _moveMinPosX = _originalPos.x - _bgSpriteWidth / bgSprite.gameObject.transform.lossyScale.x;
            // Begins stationary, so the scroll waits for a hero start message to restore the
            // speed.
            CurMoveSpeed = 0;
            
            StartMove();
        }

        private void OnEnable()
        {
            MessageDispatcher.AddListener(GameMessages.EVENT_HERO_STOP_RUNNING, OnHeroStopRunning);
            MessageDispatcher.AddListener(GameMessages.EVENT_HERO_START_RUNNING, OnHeroStartRunning);
            MessageDispatcher.AddListener(GameMessages.EVENT_HERO_RUNNING_SPEED_CHANGED, OnHeroRunningSpeedChanged);
            // OnDisable stopped the scroll; Start (which measures the sprite) runs only once, so a
            // re-enabled background starts it again here.
            if (_bgSpriteWidth > 0)
            {
                StartMove();
            }
        }

        private void OnDisable()
        {
            MessageDispatcher.RemoveListener(GameMessages.EVENT_HERO_STOP_RUNNING, OnHeroStopRunning);
            MessageDispatcher.RemoveListener(GameMessages.EVENT_HERO_START_RUNNING, OnHeroStartRunning);
            MessageDispatcher.RemoveListener(GameMessages.EVENT_HERO_RUNNING_SPEED_CHANGED, OnHeroRunningSpeedChanged);
            StopAllCoroutines();
        }

        private void StartMove()
        {
            StartCoroutine(MoveCoroutine());
        }

        /// <summary>
        /// Runs every frame while the object is active. Movement is base speed times the hero's
        /// multiplier, so a speed of zero freezes the background in place.
        /// </summary>
        IEnumerator MoveCoroutine()
        {
            while (true)
            {
                //左移
                transform.Translate(Vector2.left * CurMoveSpeed * _moveSpeedMultiple * Time.deltaTime);

                //超过最小位置，都回到原点
                if (_moveMinPosX > transform.localPosition.x)
                {
                    // Jumps back to the stored world start position rather than stepping back by
                    // one width, so any overshoot past the limit is discarded.
                    transform.position = _originalPos;
                }

                yield return null;
            }
        }


        #region Hero Messsage Listener
        public void OnHeroStopRunning(IMessage rMessage)
        {
            CurMoveSpeed = 0;
        }

        public void OnHeroStartRunning(IMessage rMessage)
        {
            HeroStartRunningEvent evt = (HeroStartRunningEvent)rMessage.Data;
            ResetSpeed(evt.speedMultiple);
        }

        public void OnHeroRunningSpeedChanged(IMessage rMessage)
        {
            HeroRunningSpeedChangedEvent evt = (HeroRunningSpeedChangedEvent)rMessage.Data;
            _moveSpeedMultiple = evt.speedMultiple;
        }
        #endregion

        void ResetSpeed(float speedMultiple)
        {
            _moveSpeedMultiple = speedMultiple;
            CurMoveSpeed = OriginalMoveSpeed;
        }
    }
}
