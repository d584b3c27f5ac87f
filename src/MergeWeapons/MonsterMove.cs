/*
 * Walks a monster left every frame, at a speed scaled by the battle multiplier. Once its x falls
 * below stopMovePositionX, it sends EVENT_MONSTER_ARRIVE with the monster as data and stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.ootii.Messages;
using UnityEngine;
using Object = System.Object;

namespace MergeWeapons
{
    public class MonsterMove : MonoBehaviour
    {
        private float _moveSpeedMultiple = 1;

        public float originalMoveSpeed;

        private float _currentMoveSpeed;

        public float stopMovePositionX;

        Monster _monster;

        void Awake()
        {
            // Speed is copied here, so a later change to originalMoveSpeed takes effect only
            // through AdjustMoveSpeed.
            _currentMoveSpeed = originalMoveSpeed;
            _monster = this.gameObject.GetComponent<Monster>();
        }
        
        void Start()
        {

        }
 
        void Update()
        {

        }

        public void AdjustMoveSpeed(float playerMoveSpeedMultiple)
        {
            _moveSpeedMultiple = playerMoveSpeedMultiple;
            // For example, an original speed of 2 with a multiplier of 1.5 gives 3 units per
            // second.
            _currentMoveSpeed = originalMoveSpeed * _moveSpeedMultiple;
        }

        public void StartMove(Monster monster)
        {
            StartCoroutine(StartMoveCoroutine(monster));
        }
        
        IEnumerator StartMoveCoroutine(Monster monster)
        {
            while (true)
            {
                // Multiplying by deltaTime keeps the walking distance per second independent of
                // frame rate.
                this.gameObject.transform.Translate(Vector2.left * _currentMoveSpeed * Time.deltaTime);
                if (stopMovePositionX > transform.position.x)
                {
                    MessageDispatcher.SendMessage(this.gameObject.transform.gameObject, GameMessages.EVENT_MONSTER_ARRIVE, monster, 0);
                    break;
                }

                yield return null;
            }
        }
    }
}
