/*
 * Runs a turn-based duel between two fighters. While waiting for input it starts a battle on a key
 * press. Each attack's completion callback checks whether either side is dead and, if not, gives
 * the turn to the other fighter. The state field blocks new input while an exchange is in progress
 * and returns to waiting once a fighter dies.
 */
using UnityEngine;

namespace MergeWeapons
{
    public class BattleHandler : MonoBehaviour
    {
        /// <summary>
        /// WaitingForPlayer accepts the start key; Busy ignores it until the battle ends.
        /// </summary>
        enum State
        {
            WaitingForPlayer,
            Busy
        }

        public CharacterBattle playerCharacterBattle;
        public CharacterBattle enemyCharacterBattle;

        /// <summary>
        /// The fighter who just attacked; ChooseNextActiveCharacter reads it to pick the other
        /// side.
        /// </summary>
        CharacterBattle activeCharacterBattle;

        State state;

        void Start()
        {
            SetActiveCharacterBattle(playerCharacterBattle);
        }

        private void Update()
        {
            // Space, while no battle runs, resets both fighters to the same values and the player
            // strikes first. Each attack's completion callback picks the next attacker.
            if (state == State.WaitingForPlayer && Input.GetKeyDown(KeyCode.Space))
            {
                playerCharacterBattle.Setup(100, 1);
                enemyCharacterBattle.Setup(100, 1);

                SetActiveCharacterBattle(playerCharacterBattle);
                state = State.Busy;
                playerCharacterBattle.Attack(enemyCharacterBattle, () =>
                {
                    ChooseNextActiveCharacter();
                });
            }
        }

        void SetActiveCharacterBattle(CharacterBattle characterBattle)
        {
            activeCharacterBattle = characterBattle;
        }

        /// <summary>
        /// 选择接下来的战斗角色
        /// </summary>
        void ChooseNextActiveCharacter()
        {
            // Checked before each turn switch, so the loser never gets a counterattack.
            if (CheckBattleOver())
            {
                state = State.WaitingForPlayer;
                return;
            }

            // Turns alternate, and the side that just attacked decides who attacks next.
            if (activeCharacterBattle == playerCharacterBattle)
            {
                SetActiveCharacterBattle(enemyCharacterBattle);
                state = State.Busy;
                enemyCharacterBattle.Attack(playerCharacterBattle, () =>
                {
                    ChooseNextActiveCharacter();
                });
            }
            else
            {
                SetActiveCharacterBattle(playerCharacterBattle);
                state = State.Busy;

                playerCharacterBattle.Attack(enemyCharacterBattle, () =>
                {
                    ChooseNextActiveCharacter();
                });
            }
        }

        /// <summary>
        /// 检查战斗是否结束
        /// </summary>
        bool CheckBattleOver()
        {
            // Player death is checked first, so if both are dead the enemy is reported as the
            // winner.
            if (playerCharacterBattle.IsDead())
            {
                //enemy wins
                Debug.Log("Enemy Wins!");

                return true;
            }

            if (enemyCharacterBattle.IsDead())
            {
                Debug.Log("Player Wins!");
                return true;
            }
            return false;
        }
    }
}
