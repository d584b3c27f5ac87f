/*
 * Turns two ootii MessageDispatcher game messages, a weapon purchase and a successful equipment
 * merge, into UnityEvents set in the inspector, so that tutorial steps can react to them.
 * Listeners are added on enable and removed on disable. While the component is disabled, neither
 * event fires.
 */
using com.ootii.Messages;
using UnityEngine;
using UnityEngine.Events;

namespace MergeWeapons
{
    public class TutorialEventTrigger : MonoBehaviour
    {
        public UnityEvent OnNewWeaponBuyedEvent;
        public UnityEvent OnMergeWeaponSuccessEvent;
        
        private void OnEnable()
        {
            MessageDispatcher.AddListener(GameMessages.NEW_WEAPON_BUYED, this.OnNewWeaponBuyed);
            MessageDispatcher.AddListener(GameMessages.EVENT_MERGE_EQUIPMENT_SUCCES, this.OnWeaponMergeSuccess);
        }

        private void OnDisable()
        {
            MessageDispatcher.RemoveListener(GameMessages.NEW_WEAPON_BUYED, this.OnNewWeaponBuyed);
            MessageDispatcher.RemoveListener(GameMessages.EVENT_MERGE_EQUIPMENT_SUCCES, this.OnWeaponMergeSuccess);
        }
        
        public void OnNewWeaponBuyed(IMessage rMessage)
        {
            this.OnNewWeaponBuyedEvent.Invoke();
        }

        public void OnWeaponMergeSuccess(IMessage rMessage)
        {
            this.OnMergeWeaponSuccessEvent.Invoke();
        }
    }
}
