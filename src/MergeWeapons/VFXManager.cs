/*
 * Spawns visual effects from one pool. Most methods load a prefab by path through BundleMgr, spawn
 * it from vfxPool and hand the pool to its AutoDestroyAnimEvent. They then place it at a world
 * position or, for banners, at the prefab's own anchored position under uiEffectContainer. The
 * coin effect is despawned by a DOTween sequence instead. OnInstantiateVFX handles dispatcher
 * requests and is registered only while this component is enabled.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using DG.Tweening;
using PathologicalGames;
using UnityEngine.UI;

namespace MergeWeapons
{
    public class VFXManager : Singleton<VFXManager>
    {
        public SpawnPool vfxPool;

        /// <summary>
        /// Indexed by attack animation index in PlayAttackEfx.
        /// </summary>
        public GameObject[] vfxS12SwordAttackEffectList;

        public GameObject uiEffectContainer;

        void Start()
        {
        }

        void Update()
        {
        }

        public void PlayNewWeaponCreatedVfx(Vector3 position)
        {
            GameObject vfxPrefab = BundleMgr.Instance.LoadPrefab("Assets/Modular/Main/Res_Default/VFX/vfxNewWeaponSmoke.prefab");
            Transform vfxTrans = vfxPool.Spawn(vfxPrefab);
            vfxTrans.gameObject.GetComponent<AutoDestroyAnimEvent>().SetSpawnPool(vfxPool);
            vfxTrans.position = position;
            // The position is set first; the parent setter then keeps that world position.
            vfxTrans.parent = uiEffectContainer.transform;
            // Reparenting keeps world scale, so the local scale is reset to the prefab's
            // afterwards.
            vfxTrans.localScale = vfxPrefab.transform.localScale;
        }

        public void PlayBossCommingVfx()
        {
            GameObject vfxPrefab = BundleMgr.Instance.LoadPrefab("Assets/Modular/Main/Res_Default/VFX/Res/BossComming/vfxBossComming.prefab");
            GameObject vfxObj = vfxPool.Spawn(vfxPrefab, uiEffectContainer.transform).gameObject;
            vfxObj.gameObject.GetComponent<AutoDestroyAnimEvent>().SetSpawnPool(vfxPool);
            RectTransform vfxObjRectTrans = vfxObj.GetComponent<RectTransform>();
            RectTransform origRectTrans = vfxPrefab.GetComponent<RectTransform>();
            // Copies the prefab's anchored position so the banner sits where the prefab places it
            // under the container.
            vfxObjRectTrans.anchoredPosition = origRectTrans.anchoredPosition;
        }

        public void PlayAttackEfx(int attackAnimIndex, Vector3 position)
        {
            // An index outside the list throws. Placement comes from the list entry's own
            // transform, not from the position argument.
            Transform swordAttack = vfxPool.Spawn(vfxS12SwordAttackEffectList[attackAnimIndex]);
            swordAttack.gameObject.GetComponent<AutoDestroyAnimEvent>().SetSpawnPool(vfxPool);
            swordAttack.position = vfxS12SwordAttackEffectList[attackAnimIndex].gameObject.transform.position;
        }

        public float PlayerStageFailedEfx()
        {
            GameObject vfxPrefab = BundleMgr.Instance.LoadPrefab("Assets/Modular/Main/Res_Default/VFX/Res/BattleResult/BattleFailed.prefab");
            GameObject vfxObj = vfxPool.Spawn(vfxPrefab, uiEffectContainer.transform).gameObject;
            vfxObj.gameObject.GetComponent<AutoDestroyAnimEvent>().SetSpawnPool(vfxPool);
            RectTransform vfxObjRectTrans = vfxObj.GetComponent<RectTransform>();
            RectTransform origRectTrans = vfxPrefab.GetComponent<RectTransform>();
            vfxObjRectTrans.anchoredPosition = origRectTrans.anchoredPosition;
            // Returns the length in seconds of the first clip in the instance's animator
            // controller.
            return vfxObj.GetComponent<Animator>().runtimeAnimatorController.animationClips[0].length;
        }

        public float PlayerStageWinEfx()
        {
            GameObject vfxPrefab = BundleMgr.Instance.LoadPrefab("Assets/Modular/Main/Res_Default/VFX/Res/BattleResult/BattleWin.prefab");
            GameObject vfxObj = vfxPool.Spawn(vfxPrefab, uiEffectContainer.transform).gameObject;
            vfxObj.gameObject.GetComponent<AutoDestroyAnimEvent>().SetSpawnPool(vfxPool);
            RectTransform vfxObjRectTrans = vfxObj.GetComponent<RectTransform>();
            RectTransform origRectTrans = vfxPrefab.GetComponent<RectTransform>();
            vfxObjRectTrans.anchoredPosition = origRectTrans.anchoredPosition;
            // Same length lookup as the failed banner.
            return vfxObj.GetComponent<Animator>().runtimeAnimatorController.animationClips[0].length;
        }

        public void PlayBloodLoseEfx(double damage, Transform parentTrans, bool critical)
        {
            GameObject vfxPrefab = BundleMgr.Instance.LoadPrefab("Assets/Modular/Main/Res_Default/VFX/vfxBloodLose.prefab");
            Transform vfxTrans = vfxPool.Spawn(vfxPrefab);
            vfxTrans.gameObject.GetComponent<AutoDestroyAnimEvent>().SetSpawnPool(vfxPool);
            vfxTrans.localPosition = Vector3.zero;
            // Only parentTrans's world position is used; the effect is not parented under it.
            vfxTrans.position = parentTrans.position;
            vfxTrans.localScale = Vector3.one;
            // Damage is negated for display, so 25 shows as -25.
            vfxTrans.GetComponent<DamagePopup>().Setup(-damage, critical);
        }

        public void PlayWeaponGoldRewardEfx(string goldStr, Transform parentTrans, Vector3 position)
        {
            GameObject vfxPrefab = BundleMgr.Instance.LoadPrefab("Assets/Modular/Main/Res_Default/VFX/vfxWeaponGoldReward.prefab");
            Transform vfxTrans = vfxPool.Spawn(vfxPrefab, position, Quaternion.identity);
            vfxTrans.SetAsLastSibling();
            vfxTrans.gameObject.GetComponent<AutoDestroyAnimEvent>().SetSpawnPool(vfxPool);
            // The world position is set again after SetParent.
            vfxTrans.SetParent(parentTrans);
            vfxTrans.position = position;
            vfxTrans.localScale = Vector3.one;
            // A gold string of "150" shows as "+150".
            vfxTrans.GetComponentInChildren<TMPro.TMP_Text>().text = "+" + goldStr;
        }

        public void PlayHitEfx(Transform parentTrans)
        {
            GameObject vfxPrefab = BundleMgr.Instance.LoadPrefab("Assets/Modular/Main/Res_Default/VFX/Res/HitVFX/VfxHit.prefab");
            Transform vfxTrans = vfxPool.Spawn(vfxPrefab);
            vfxTrans.gameObject.GetComponent<AutoDestroyAnimEvent>().SetSpawnPool(vfxPool);
            vfxTrans.localPosition = Vector3.zero;
            vfxTrans.position = parentTrans.position;
            vfxTrans.localScale = Vector3.one;
        }

        public void PlayCoinSpinEfx(Vector3 spawnPosition, Vector3 flyTargetPosition)
        {
            GameObject vfxPrefab = BundleMgr.Instance.LoadPrefab("Assets/Modular/Main/vfxCoinSpin.prefab");
            Transform trans = vfxPool.Spawn(vfxPrefab, uiEffectContainer.transform);
            trans.localPosition = Vector3.zero;
            trans.position = spawnPosition;
            trans.localScale = Vector3.one;

            Sequence seq = DOTween.Sequence();
            // The coin waits 0.5 s, flies for 0.5 s and is then despawned, about 1 s in all.
            seq.SetDelay(0.5f);
            seq.Append(trans.DOMove(flyTargetPosition, 0.5f));
            seq.AppendCallback(() => { vfxPool.Despawn(trans); });
            seq.PlayForward();
        }

        public void OnInstantiateVFX(com.ootii.Messages.IMessage rMessage)
        {
            // The message data must be a FeedbackInstantiateVfxEvent, or the cast throws.
            FeedbackInstantiateVfxEvent feedbackInstantiateVfxEvent = (FeedbackInstantiateVfxEvent)rMessage.Data;
            Transform vfxTransform = vfxPool.Spawn(feedbackInstantiateVfxEvent.VfxToInstantiate,
                feedbackInstantiateVfxEvent.position + feedbackInstantiateVfxEvent.VfxPositionOffset, Quaternion.identity);

            vfxTransform.gameObject.GetComponent<AutoDestroyAnimEvent>().SetSpawnPool(vfxPool);
            vfxTransform.localScale = feedbackInstantiateVfxEvent.VfxToInstantiate.transform.localScale;
        }

        void OnEnable()
        {
            // Registered here and removed in OnDisable, so a disabled manager receives no
            // requests.
            com.ootii.Messages.MessageDispatcher.AddListener(FeedbackMessages.EVENT_INSTANTIATE_VFX, OnInstantiateVFX);
        }

        void OnDisable()
        {
            com.ootii.Messages.MessageDispatcher.RemoveListener(FeedbackMessages.EVENT_INSTANTIATE_VFX, OnInstantiateVFX);
        }
    }
}
