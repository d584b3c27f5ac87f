/*
 * Runs the 12-slot merge board: equipment and chest objects are spawned from a pool into the
 * panel's merge areas and tracked in two arrays indexed by area, and creating either kind keeps a
 * slot from holding both. Input from the pieces (drag start, drag end, chest click, and merge,
 * move and swap requests) is not acted on here; it is turned into events carrying area indices,
 * raised only when a handler is registered. The area-index methods MoveEquipment,
 * SwitchEquipmentPos, DoMergeEquipment, CreateNewEquipment and RemoveEquipment then change the
 * board, keeping each piece's ParentArea, its parent transform and the empty-slot image in step
 * with the arrays. Init must run before any of them, since it allocates the arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using UnityEngine.UI;
using com.ootii.Messages;

using XLua;

namespace MergeWeapons {

	/// <summary>
	/// LuaCallCSharp here and CSharpCallLua on the delegates below are XLua attributes, letting Lua
	/// call this manager and supply functions as event handlers.
	/// </summary>
	[LuaCallCSharp(GenFlag.No)]
	public class EquipmentManager : Singleton<EquipmentManager>
	{
		/// <summary>
		/// An Inspector assignment is kept; otherwise Awake loads the asset by path. It supplies
		/// the chest prefab and the per-level equipment configs.
		/// </summary>
		public WeaponConfigurationData weaponConfigrationData;

		public MergePanel mergePanel;

		/// <summary>
		/// Every equipment and chest is spawned from this pool and returned to it on removal, so
		/// objects are reused.
		/// </summary>
		public SpawnPool EquipmentPool;

		/// <summary>
		/// Horizontal distance either side of the target at which the two merge overlays start; the
		/// default 30 puts them at x - 30 and x + 30.
		/// </summary>
		[Header("Animation")]
		public float mergeAnimOffsetX = 30f;

		/// <summary>
		/// Duration of each tween step. Merge and swap animations scale and then move, so each
		/// takes twice this: 0.24 s at the default.
		/// </summary>
		public float moveAnimTime = 0.12f;

		/// <summary>
		/// Multiplied by the source piece's image scale to give the scale the overlays grow to; 1.1
		/// at the default.
		/// </summary>
		public float moveAnimScale = 1.1f;

		/// <summary>
		/// Equipment per merge area, indexed by area; null means the area holds no equipment.
		/// </summary>
		private BaseEquipment[] _equipmentList;

		private BaseEquipment _currentDragEquipment;

		/// <summary>
		/// Chest per merge area, indexed the same way as _equipmentList.
		/// </summary>
		private ChestWeapon[] _chestWeaponList;

		private List<Vector2> _mergeAreaPositionList;

		private int _maxEquipCount;

		private int _currentMaxLevelEquipment = -1;

        /// <summary>
        /// Raised by MergeEquipment with both pieces' levels and areas; this class always passes
        /// type 0.
        /// </summary>
        [CSharpCallLua]
        public delegate void OnMergeHandler(int level1, int pos1, int level2, int pos2, int type);

        public event OnMergeHandler OnMergeEvent;

        [CSharpCallLua]
        public delegate void OnMoveHandler(int oldPos, int newPos);

        public event OnMoveHandler OnMoveEvent;

		[CSharpCallLua]
		public delegate void OnSwtichPosHandler(int pos1, int pos2);

		public event OnSwtichPosHandler OnSwitchPosEvent;

		[CSharpCallLua]
		public delegate void OnDragBeginHandler(int pos);

		public event OnDragBeginHandler OnDragBeginEvent;

		[CSharpCallLua]
		public delegate void OnDragEndHandler(int pos, GameObject colliderGo);

		public event OnDragEndHandler OnDragEndEvent;

		[CSharpCallLua]
		public delegate void OnClickChestWeaponHandler(int pos);

		public event OnClickChestWeaponHandler OnClickChestWeaponEvent;

        private int _currentCraftEquipmentMaxLevel;

        /// <summary>
        /// Highest normal equipment level, set by Init. The hero treats weapon levels above it as
        /// artifacts.
        /// </summary>
        private int _maxEquipmentLevel;

        public int MaxEquipmentLevel
        {
            get
            {
                return _maxEquipmentLevel;
            }
        }

        public BaseEquipment CurrentDragEquipment
        {
            get
            {
                return _currentDragEquipment;
            }
            set
            {
                _currentDragEquipment = value;
            }
        }

        void Awake()
		{
			if (weaponConfigrationData == null) {
                weaponConfigrationData = (WeaponConfigurationData)(BundleMgr.Instance.LoadConfigurationData("Assets/Modular/Games/Weapons/WeaponConfigurationData.asset"));
			}
		}
        /// <summary>
        /// Allocates both 12-slot arrays, replacing any earlier ones, so it must run before any
        /// method that reads or writes a slot.
        /// </summary>
        public void Init(int maxEquipmentLevel)
        {
            _maxEquipmentLevel = maxEquipmentLevel;
            _currentCraftEquipmentMaxLevel = 0;

            _maxEquipCount = 12;
            _equipmentList = new BaseEquipment[_maxEquipCount];
            _chestWeaponList = new ChestWeapon[_maxEquipCount];
        }

        void Update()
		{
		}

		/// <summary>
		/// The events can only be raised inside this class. These Register/UnRegister pairs let
		/// outside code, including Lua handlers, subscribe; unregister with the same handler to
		/// remove it.
		/// </summary>
		public void RegisterMergeEvent(OnMergeHandler handler)
		{
			OnMergeEvent += handler;
		}

		public void UnRegisterMergeEvent(OnMergeHandler handler)
		{
			OnMergeEvent -= handler;
		}

		public void RegisterMoveEvent(OnMoveHandler handler)
		{
			OnMoveEvent += handler;
		}

		public void UnRegisterMoveEvent(OnMoveHandler handler)
		{
			OnMoveEvent -= handler;
		}

		public void RegisterSwitchPosEvent(OnSwtichPosHandler handler)
		{
			OnSwitchPosEvent += handler;
		}

		public void UnRegisterSwitchPosEvent(OnSwtichPosHandler handler)
		{
			OnSwitchPosEvent -= handler;
		}

		public void RegisterDragBeginEvent(OnDragBeginHandler handler)
		{
			OnDragBeginEvent += handler;
		}

		public void UnRegisterDragBeginEvent(OnDragBeginHandler handler)
		{
			OnDragBeginEvent -= handler;
		}

		public void RegisterDragEndEvent(OnDragEndHandler handler)
		{
			OnDragEndEvent += handler;
		}

		public void UnRegisterDragEndEvent(OnDragEndHandler handler)
		{
			OnDragEndEvent -= handler;
		}

		public void RegisterClickChestWeaponEvent(OnClickChestWeaponHandler handler)
		{
			OnClickChestWeaponEvent += handler;
		}

		public void UnRegisterClickChestWeaponEvent(OnClickChestWeaponHandler handler)
		{
			OnClickChestWeaponEvent -= handler;
		}

		public void SetMergePanel(MergePanel mergePanel)
		{
			this.mergePanel = mergePanel;
		}

		public void SetMergeAreaPosition(List<Vector2> mergeAreaPositionList)
		{

		}

		/// <summary>
		/// Forwards only the chest's area index and does nothing else.
		/// </summary>
		public void OnClickChestWeapon(ChestWeapon chestWeapon)
		{
			if (OnClickChestWeaponEvent != null)
			{
				OnClickChestWeaponEvent(chestWeapon.ParentArea);
			}
		}

		/// <summary>
		/// Despawns each equipment, empties its slot and shows the area's empty-slot image again.
		/// Chests are left as they are.
		/// </summary>
		public void ClearAllEquipments()
		{
			for (int i = 0; i < _equipmentList.Length; i++)
			{
				BaseEquipment equipment = _equipmentList[i];
				if (equipment != null)
				{
					EquipmentPool.Despawn(equipment.transform);
					_equipmentList[i] = null;
					mergePanel.GetMergeArea(i).SetWeaponActive(true);
				}
			}
		}

		/// <summary>
		/// Returns each chest to the pool. Unlike ClearAllEquipments, it leaves the empty-slot
		/// images unchanged.
		/// </summary>
		public void ClearAllChest()
		{
			for (int i = 0; i < _chestWeaponList.Length; i++)
			{
				ChestWeapon chest = _chestWeaponList[i];
				if (chest != null)
				{
					EquipmentPool.Despawn(chest.transform);
					_chestWeaponList[i] = null;
				}
			}
		}

		[Hotfix(HotfixFlag.Stateless)]
		public GameObject CreateChestWeapon(int areaIndex)
		{
			// Returns null without logging for an index outside the array. It also returns null,
			// with an error log, when the area already holds equipment or a chest.
			if (areaIndex >= _equipmentList.Length || areaIndex < 0)
			{
				return null;
			}

			if (_equipmentList[areaIndex] != null)
			{
				_l.e("equipment already exist[{0}]", areaIndex);
				return null;
			}

			// Uses Unity's object-to-bool conversion, which is false for null and for destroyed
			// objects.
			if (_chestWeaponList[areaIndex])
			{
				_l.e("chest weapon already exist[{0}]", areaIndex);
				return null;
			}

			// The chest ends at its area's local origin with unit scale.
			Transform weaponTrans = EquipmentPool.Spawn(weaponConfigrationData.chestWeaponPrefab);
			weaponTrans.position = Vector3.zero;
			weaponTrans.parent = mergePanel.GetMergeArea(areaIndex).gameObject.transform;
			weaponTrans.localPosition = Vector3.zero;
			weaponTrans.localScale = Vector3.one;
			weaponTrans.gameObject.SetActive(true);

			ChestWeapon chestWeapon = weaponTrans.GetComponent<ChestWeapon>();

			chestWeapon.SetEquipmentManager(this);
			// ParentArea is the index that OnClickChestWeapon reports for this chest.
			chestWeapon.ParentArea = areaIndex;

			_chestWeaponList[areaIndex] = chestWeapon;
			return chestWeapon.gameObject;
		}

		[Hotfix(HotfixFlag.Stateless)]
		public void RemoveChestWeapon(int areaIndex)
		{
			// Does nothing when the area has no chest.
			if (_chestWeaponList[areaIndex] != null)
			{
				EquipmentPool.Despawn(_chestWeaponList[areaIndex].transform);
				_chestWeaponList[areaIndex] = null;
			}
		}

        /// <summary>
        /// create a new equipment
        /// </summary>
        [Hotfix(HotfixFlag.Stateless)]
		public BaseEquipment CreateNewEquipment(int equipmentLevel, int areaIndex, string goldRewardStr, bool showCreateEfx, bool isBuy)
		{
			// Out-of-range areas return null. Otherwise any equipment and chest already in the
			// area are cleared first, so this call both creates and replaces.
			if (areaIndex >= _equipmentList.Length || areaIndex < 0)
			{
				return null;
			}

			BaseEquipment equipment = _equipmentList[areaIndex];
			if (equipment != null)
			{
				EquipmentPool.Despawn(equipment.transform);
				_equipmentList[areaIndex] = null;
			}
			RemoveChestWeapon(areaIndex);

			// equipmentLevel is used directly as an index into the config list, so it must be a
			// valid index there.
			EquipmentConfigInfo equipmentConfigInfo = weaponConfigrationData.EquimentConfigList[equipmentLevel];

			Transform trans = EquipmentPool.Spawn(equipmentConfigInfo.equipmentPrefab);
			trans.gameObject.name = MakeEquipName(equipmentConfigInfo, equipmentLevel, areaIndex);
			trans.position = Vector3.zero;
			trans.SetParent(mergePanel.GetMergeArea(areaIndex).gameObject.transform);
			trans.localPosition = Vector3.zero;
            
            // The local rotation is taken from the prefab, so the reparented instance has the
            // prefab's orientation whatever its earlier use.
            trans.localRotation = equipmentConfigInfo.equipmentPrefab.transform.localRotation;
			trans.localScale = Vector3.one;
			trans.gameObject.SetActive(true);

			BaseEquipment baseEquipment = trans.gameObject.GetComponent<BaseEquipment>();
			// ParentArea and EquipmentLevel are the values later reported by the drag, merge and
			// move methods. The level text is refreshed after the level is set.
			baseEquipment.ParentArea = areaIndex;
			baseEquipment.EquipmentLevel = equipmentLevel;
			baseEquipment.GoldRewardStr = goldRewardStr;
			baseEquipment.SetEquipmentManager(this);
			baseEquipment.UpdateLevelText();
			
			// The slot is recorded and the empty-slot image hidden together, so board state and
			// display stay in step.
			_equipmentList[areaIndex] = baseEquipment;
			mergePanel.GetMergeArea(areaIndex).SetWeaponActive(false);
			if (showCreateEfx)
			{
                // Uses the world position after reparenting, which is the area's origin.
                Singleton<VFXManager>.Instance.PlayNewWeaponCreatedVfx(trans.position);
			}

            if (isBuy)
			{
				// The message carries the new BaseEquipment as its data. DoMergeEquipment passes
				// isBuy false, so merges send no purchase message.
				MessageDispatcher.SendMessage(this.gameObject, GameMessages.NEW_WEAPON_BUYED, baseEquipment, 0);
			}

			return baseEquipment;
		}

		/// <summary>
		/// For example, level 3 in area 5 gives the config's name followed by _lv3_area5.
		/// </summary>
		protected string MakeEquipName(EquipmentConfigInfo configInfo, int equipmentLevel, int areaIndex)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(configInfo.name);
			sb.Append("_lv");
			sb.Append(equipmentLevel.ToString());
			sb.Append("_area");
			sb.Append(areaIndex.ToString());

			return sb.ToString();
		}

		[Hotfix(HotfixFlag.Stateless)]
		public bool MergeEquipment(int equipmentLevel, BaseEquipment selectedEquip, BaseEquipment targetEquip, Vector2 mousePosition, bool mergeByAuto)
		{
			// Only raises OnMergeEvent with both pieces' levels and areas and type 0, then returns
			// true. The board change itself happens in DoMergeEquipment.
			if (OnMergeEvent != null)
			{
				OnMergeEvent(selectedEquip.EquipmentLevel, selectedEquip.ParentArea, targetEquip.EquipmentLevel, targetEquip.ParentArea, 0);
			}
			return true;
		}

		/// <summary>
		/// Raises the swap request only; the int overload performs the swap.
		/// </summary>
		public void SwitchEquipmentPos(BaseEquipment equipmentOne, BaseEquipment equipmentTwo)
		{
			if (OnSwitchPosEvent != null)
			{
				OnSwitchPosEvent(equipmentOne.ParentArea, equipmentTwo.ParentArea);
			}
		}


		/// <summary>
		/// Only logs and raises OnMoveEvent, and only when a handler is registered.
		/// MoveEquipment(int, int) performs the move.
		/// </summary>
		public void TryMoveEquipment(BaseEquipment equipment, int newArea)
		{
			if (OnMoveEvent != null)
			{
				Debug.Log(string.Format("try move equipment from pos{0} to pos{1}", equipment.ParentArea, newArea));
				OnMoveEvent(equipment.ParentArea, newArea);
			}
		}
		/// <summary>
		/// Expects equipment at oldArea, and the newArea slot in the list is overwritten. The piece
		/// is reparented to the new area's origin, and the empty-slot images flip: shown at
		/// oldArea, hidden at newArea.
		/// </summary>
		public void MoveEquipment(int oldArea, int newArea)
		{
			BaseEquipment equipment = _equipmentList[oldArea];
			_equipmentList[oldArea] = null;
			_equipmentList[newArea] = equipment;
			equipment.ParentArea = newArea;

			equipment.transform.parent = mergePanel.GetMergeArea(newArea).gameObject.transform;
			equipment.transform.position = Vector3.zero;
			equipment.transform.localPosition = Vector3.zero;
			mergePanel.GetMergeArea(oldArea).SetWeaponActive(true);
			mergePanel.GetMergeArea(newArea).SetWeaponActive(false);
		}

		/// <summary>
		/// Both areas must hold equipment, since their images set up the animation. Two overlay
		/// images from the panel copy the pieces' sprites and fly together onto the target. The
		/// board changes only in the end callback.
		/// </summary>
		public void DoMergeEquipment(int oldPos, int newPos, int newLevel, string goldRewardStr, Action callback)
		{
			BaseEquipment oldEquipment = _equipmentList[oldPos];
			BaseEquipment newEquipment = _equipmentList[newPos];

			// play move animation
			float animOffset = mergeAnimOffsetX;

			var imageOne = mergePanel.AnimWeaponOne;
			var imageOneSrcScale = imageOne.rectTransform.localScale.x;
			imageOne.sprite = oldEquipment.ImageEquipment.sprite;
			imageOne.SetNativeSize();
			// Example: with the default offset 30 and the target image at x = 200, overlay one
			// starts at x = 170 and overlay two at x = 230, both at the target's y.
			imageOne.transform.position = new Vector2(newEquipment.ImageEquipment.transform.position.x - animOffset, newEquipment.ImageEquipment.transform.position.y);

			var imageTwo = mergePanel.AnimWeaponTwo;
			var imageTwoSrcScale = imageTwo.rectTransform.localScale.x;
			imageTwo.sprite = newEquipment.ImageEquipment.sprite;
			imageTwo.SetNativeSize();
			imageTwo.transform.position = new Vector2(newEquipment.ImageEquipment.transform.position.x + animOffset, newEquipment.ImageEquipment.transform.position.y);

			// The source piece's image scale is used for both overlays, so both grow to bugScale
			// times moveAnimScale.
			var bugScale = oldEquipment.ImageEquipment.transform.localScale.x;

			var endPos = newEquipment.ImageEquipment.transform.position;
			var scale = moveAnimScale;

			var seqOne = DOTween.Sequence();
			seqOne.Append(imageOne.rectTransform.DOScale(bugScale * scale, moveAnimTime));
			seqOne.Append(imageOne.rectTransform.DOMove(endPos, moveAnimTime).SetEase(Ease.InQuad));

			var seqTwo = DOTween.Sequence();
			seqTwo.Append(imageTwo.rectTransform.DOScale(bugScale * scale, moveAnimTime));
			seqTwo.Append(imageTwo.rectTransform.DOMove(endPos, moveAnimTime).SetEase(Ease.InQuad));

			// Append followed by Join runs both sub-sequences at the same time. The callback
			// appended after them fires once both are done, 2 × moveAnimTime after the start.
			var seq = DOTween.Sequence();
			seq.Append(seqOne);
			seq.Join(seqTwo);
			seq.SetAutoKill(true);

			imageOne.gameObject.SetActive(true);
			imageTwo.gameObject.SetActive(true);
			// Restores each overlay's original scale, applying its x value to both axes, so the
			// next animation starts from it.
			seq.AppendCallback(()=>{
				imageOne.gameObject.SetActive(false);
				imageOne.rectTransform.localScale = new Vector2(imageOneSrcScale, imageOneSrcScale);
				imageTwo.gameObject.SetActive(false);
				imageTwo.rectTransform.localScale = new Vector2(imageTwoSrcScale, imageTwoSrcScale);

				// Removing oldPos and then creating at newPos, which despawns the target first,
				// leaves one piece of newLevel in the target area. It plays the create VFX and
				// sends no purchase message; the caller's callback runs after the success message.
				RemoveEquipment(oldPos);
				CreateNewEquipment(newLevel, newPos, goldRewardStr, true, false);
				MessageDispatcher.SendMessage(this.gameObject, GameMessages.EVENT_MERGE_EQUIPMENT_SUCCES, null, 0);

				if (callback != null)
				{
					callback();
				}
			});
		}

		/// <summary>
		/// Both areas must hold equipment. Each overlay flies from its piece to the other piece's
		/// position while both pieces are dimmed to half alpha. Each sequence's callback then moves
		/// one piece into the other area and restores its alpha.
		/// </summary>
		public void SwitchEquipmentPos(int area1, int area2)
		{
			var equipmentOne = _equipmentList[area1];
			var equipmentTwo = _equipmentList[area2];

			// play move animation
			equipmentOne.ImageEquipment.color = new Color(1, 1, 1, 0.5f);
			equipmentTwo.ImageEquipment.color = new Color(1, 1, 1, 0.5f);

			var imageOne = mergePanel.AnimWeaponOne;
			var imageOneSrcScale = imageOne.rectTransform.localScale.x;
			imageOne.sprite = equipmentOne.ImageEquipment.sprite;
			imageOne.SetNativeSize();
			imageOne.transform.position = equipmentOne.ImageEquipment.transform.position;

			var imageTwo = mergePanel.AnimWeaponTwo;
			var imageTwoSrcScale = imageTwo.rectTransform.localScale.x;
			imageTwo.sprite = equipmentTwo.ImageEquipment.sprite;
			imageTwo.SetNativeSize();
			imageTwo.transform.position = equipmentTwo.ImageEquipment.transform.position;

			// Both overlays use the first piece's image scale.
			var bugScale = equipmentOne.ImageEquipment.transform.localScale.x;

			var startPos = equipmentOne.ImageEquipment.transform.position;
			var endPos = equipmentTwo.ImageEquipment.transform.position;
			var scale = moveAnimScale;

			var seqOne = DOTween.Sequence();
			seqOne.Append(imageOne.rectTransform.DOScale(bugScale * scale, moveAnimTime));
			seqOne.Append(imageOne.rectTransform.DOMove(endPos, moveAnimTime).SetEase(Ease.InQuad));
			seqOne.SetAutoKill(true);
			imageOne.gameObject.SetActive(true);
			seqOne.PlayForward();
			// Each callback writes one slot, so the array holds the same piece twice until both
			// have run. Both pieces were captured before either callback, so the writes do not
			// depend on the order. The empty-slot images stay as they are, because both areas
			// remain occupied.
			seqOne.AppendCallback(()=>{
				imageOne.gameObject.SetActive(false);
				imageOne.rectTransform.localScale = new Vector2(imageOneSrcScale, imageOneSrcScale);

				_equipmentList[area1] = equipmentTwo;

				equipmentOne.ParentArea = area2;
				equipmentOne.transform.parent = mergePanel.GetMergeArea(equipmentOne.ParentArea).gameObject.transform;
				equipmentOne.transform.position = Vector3.zero;
				equipmentOne.transform.localPosition = Vector3.zero;

				equipmentOne.ImageEquipment.color = new Color(1, 1, 1, 1);
			});

			var seqTwo = DOTween.Sequence();
			seqTwo.Append(imageTwo.rectTransform.DOScale(bugScale * scale, moveAnimTime));
			seqTwo.Append(imageTwo.rectTransform.DOMove(startPos, moveAnimTime).SetEase(Ease.InQuad));
			seqTwo.SetAutoKill(true);
			imageTwo.gameObject.SetActive(true);
			seqTwo.PlayForward();
			seqTwo.AppendCallback(()=>{
				imageTwo.gameObject.SetActive(false);
				imageTwo.rectTransform.localScale = new Vector2(imageTwoSrcScale, imageTwoSrcScale);

				_equipmentList[area2] = equipmentOne;

				equipmentTwo.ParentArea = area1;
				equipmentTwo.transform.parent = mergePanel.GetMergeArea(equipmentTwo.ParentArea).gameObject.transform;
				equipmentTwo.transform.position = Vector3.zero;
				equipmentTwo.transform.localPosition = Vector3.zero;

				equipmentTwo.ImageEquipment.color = new Color(1, 1, 1, 1);
			});
		}

		[Hotfix(HotfixFlag.Stateless)]
		public void RemoveEquipment(int area)
		{
			// Out-of-range areas and empty slots are ignored.
			if (area >= _equipmentList.Length || area < 0)
			{
				return;
			}

			BaseEquipment equipment = _equipmentList[area];
			if (equipment != null)
			{
				// Clears the slot and shows the empty-slot image again, matching what
				// CreateNewEquipment hides.
				_equipmentList[area] = null;
				EquipmentPool.Despawn(equipment.transform);
				mergePanel.GetMergeArea(area).SetWeaponActive(true);
			}
		}

		public void OnBeginDragEquipment(BaseEquipment equipment)
		{
			if (OnDragBeginEvent != null)
			{
				// Forwards the drag start as the piece's area index.
				OnDragBeginEvent(equipment.ParentArea);
			}
		}

		public void OnEndDragEquipment(BaseEquipment equipment, GameObject colliderGo)
		{
			if (OnDragEndEvent != null)
			{
				// colliderGo is passed through unchanged, together with the piece's area.
				OnDragEndEvent(equipment.ParentArea, colliderGo);
			}
		}

        [Hotfix(HotfixFlag.Stateless)]
        public void PlayWeaponGoldRewardEfx()
		{
			StartCoroutine(PlayWeaponGoldRewardEfxEnumerator());
		}

		/// <summary>
		/// Walks the areas in index order. Each occupied area gets a scale animation, a gold-reward
		/// VFX at the area showing its GoldRewardStr, and a sound, followed by a 0.2 s wait. Empty
		/// areas are skipped without waiting, so with 4 pieces the whole run takes 0.8 s.
		/// </summary>
		public IEnumerator PlayWeaponGoldRewardEfxEnumerator()
		{
			for(int i=0; i<_equipmentList.Length; i++)
			{
				BaseEquipment equip = _equipmentList[i];
				if (equip == null)
				{
					continue;
				}

				equip.PlayScaleAnimation();
                Singleton<VFXManager>.Instance.PlayWeaponGoldRewardEfx(equip.GoldRewardStr, mergePanel.transform, 
                    mergePanel.GetMergeArea(equip.ParentArea).transform.position);

                AudioMgr.Instance.PlayEfx("Assets/Modular/Main/Res_Default/AudioMain/Income.wav", 0f);
				yield return new WaitForSeconds(0.2f);
			}
		}
	}
}
