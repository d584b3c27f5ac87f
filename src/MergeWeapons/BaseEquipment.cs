/*
 * Lets the player drag an equipment icon across a UI canvas and drop it on a merge slot or another
 * item. Beginning a drag creates a copy icon under the nearest ancestor Canvas, dims the original
 * to half alpha and notifies the EquipmentManager. Each drag event then moves the copy under the
 * pointer. Ending the drag destroys the copy, restores the original, notifies the manager, and
 * acts on what the pointer hit: an empty slot means move, an equal-level item means merge, and a
 * different level means swap. Copies and projection planes are tracked per pointer ID.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MergeWeapons
{
    /// <summary>
    /// Drag and drop icons by tracing the pointer.
    /// </summary>
    public class BaseEquipment : MonoBehaviour, IDragHandler, IEventSystemHandler, IEndDragHandler, IBeginDragHandler
    {
        public Image ImageEquipment;
        public Text LevelText;
        public EquipmentManager equimentManager;
        /// <summary>
        /// Compared against the hit object's tag in OnEndDrag to recognise other equipment; it
        /// starts empty.
        /// </summary>
        protected string equipmentTag = "";

        /// <summary>
        /// Keyed by pointer ID: the dragged copy icon, and the RectTransform used as the plane for
        /// turning screen points into world positions.
        /// </summary>
        private Dictionary<int, GameObject> m_DraggingIcons = new Dictionary<int, GameObject>();
        private Dictionary<int, RectTransform> m_DraggingPlanes = new Dictionary<int, RectTransform>();

        int _equipmentLevel;
        public int EquipmentLevel
        {
            get { return _equipmentLevel; }
            set { _equipmentLevel = value; }
        }

        int _parentArea = -1;
        public int ParentArea
        {
            get { return _parentArea; }
            set { _parentArea = value; }
        }

        string _goldRewardStr = "";
        public string GoldRewardStr
        {
            get { return _goldRewardStr; }
            set { _goldRewardStr = value; }
        }

        protected virtual void Awake()
        {
        }

        public void SetEquipmentManager(EquipmentManager equipmentManager)
        {
            this.equimentManager = equipmentManager;
        }

        public void UpdateLevelText()
        {
            // The displayed level is one-based, and any level above the manager's maximum shows
            // max + 2. For example, with max 9, level 9 shows 10, and levels 10 and up all show
            // 11.
            if (EquipmentLevel > equimentManager.MaxEquipmentLevel)
            {
                LevelText.text = (equimentManager.MaxEquipmentLevel+2).ToString();
            }
            else
            {
                LevelText.text = (EquipmentLevel + 1).ToString();
            }

        }

        public Sprite GetEquipmentSprite()
        {
            return ImageEquipment.sprite;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (m_DraggingIcons[eventData.pointerId] != null)
            {
                SetDraggedPosition(eventData);
            }
        }

        private Vector2 _mouseDownPos = Vector2.zero;

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (_draggingParentCanvas == null)
            {
                _draggingParentCanvas = FindInParents<Canvas>(gameObject);
                if(_draggingParentCanvas == null)
                {
                    Debug.LogError("dragging parent canvas can not be found...");
                    return;
                }
            }

            // A fresh copy is made on each drag and moved last among the canvas children so it
            // draws above the other UI.
            m_DraggingIcons[eventData.pointerId] = new GameObject("draggingEquipImage");
            _draggingIcon = m_DraggingIcons[eventData.pointerId];
            m_DraggingIcons[eventData.pointerId].transform.SetParent(_draggingParentCanvas.transform, false);
            m_DraggingIcons[eventData.pointerId].transform.SetAsLastSibling();

            var image = m_DraggingIcons[eventData.pointerId].AddComponent<Image>();
            var canvasGroup = m_DraggingIcons[eventData.pointerId].AddComponent<CanvasGroup>();
            canvasGroup.blocksRaycasts = false;
            // The icon will be under the cursor.
            // We want it to be ignored by the event system.
            RectTransform originRt = ImageEquipment.GetComponent<RectTransform>();
            image.sprite = ImageEquipment.sprite;
            RectTransform rt = image.GetComponent<RectTransform>();
            // Copies the original image's transform and size so the copy starts exactly over it.
            rt.position = originRt.position;
            rt.rotation = originRt.rotation;
            rt.localScale = originRt.localScale;
            rt.anchorMin = originRt.anchorMin;
            rt.anchorMax = originRt.anchorMax;
            rt.anchoredPosition = originRt.anchoredPosition;
            rt.sizeDelta = originRt.sizeDelta;


            // The item's own RectTransform is the first plane; SetDraggedPosition replaces it with
            // whatever UI element the pointer is over.
            m_DraggingPlanes[eventData.pointerId] = transform as RectTransform;
            ImageEquipment.color = new Color(1, 1, 1, 0.5f);
            // Places the copy under the pointer at once rather than waiting for the first OnDrag.
            SetDraggedPosition(eventData);
            equimentManager.OnBeginDragEquipment(this);
        }

        void SetDraggedPosition(PointerEventData eventData)
        {
            if (eventData.pointerEnter != null && eventData.pointerEnter.transform as RectTransform != null)
                m_DraggingPlanes[eventData.pointerId] = eventData.pointerEnter.transform as RectTransform;

            var rt = m_DraggingIcons[eventData.pointerId].GetComponent<RectTransform>();
            Vector3 globalMousePos;
            // If the pointer cannot be projected onto the plane, the copy keeps its previous
            // position.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlanes[eventData.pointerId], eventData.position, eventData.pressEventCamera, out globalMousePos))
            {
                rt.position = globalMousePos;
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (m_DraggingIcons[eventData.pointerId] != null)
            {
                Destroy(m_DraggingIcons[eventData.pointerId]);
                ImageEquipment.color = new Color(1, 1, 1, 1);

                // The raycast reports what lies beneath the copy, because the copy's CanvasGroup
                // blocks no raycasts.
                GameObject hitObject = eventData.pointerCurrentRaycast.gameObject;
                // The manager is told before any move, merge or swap request below.
                equimentManager.OnEndDragEquipment(this, hitObject);

                if (hitObject != null)
                {
                    #region 换位置
                    //移动到空栏
                    if (hitObject.CompareTag("MergeArea") && hitObject.transform.parent != transform.gameObject)
                    {
                        var baseEquipment = hitObject.GetComponentInChildren<BaseEquipment>();
                        if(baseEquipment != null)
                        {
                            hitObject = baseEquipment.gameObject;
                        }
                        else
                        {
                            //移动到空栏
                            MergeArea area = hitObject.GetComponent<MergeArea>();
                            equimentManager.TryMoveEquipment(this, area.AreaIndex);
                        }
                    }

                    //与装备交换位置
                    if (hitObject.CompareTag(equipmentTag) && hitObject!= gameObject)
                    {
                        //target
                        BaseEquipment targetEquipment = hitObject.GetComponent<BaseEquipment>();
                        if(targetEquipment.EquipmentLevel == EquipmentLevel)
                        {
                            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                            Debug.Log("collider with another same level equipment:"+ hitObject.name);
                            equimentManager.MergeEquipment(EquipmentLevel, this, targetEquipment, mousePos, false);
                        }
                        else
                        {
                            equimentManager.SwitchEquipmentPos(this, targetEquipment);
                        }
                    }

                    #endregion

                }
            }

            // If the tracked copy differs from the dictionary entry for this pointer, it is
            // destroyed too. Both references are then cleared before the next drag.
            if (m_DraggingIcons[eventData.pointerId] != _draggingIcon)
            {
                if (_draggingIcon != null)
                    Destroy(_draggingIcon);
            }

            m_DraggingIcons[eventData.pointerId] = null;
            _draggingIcon = null;
        }

        public void PlayScaleAnimation()
        {
            Sequence s = DOTween.Sequence();
            // Scales to 110% of the current X scale over 0.15 s, then back over 0.1 s; for
            // example, scale 1 goes to 1.1 and then back to 1.
            var size = ImageEquipment.transform.localScale.x;
            float rate = 1.1f;
            s.Append(ImageEquipment.rectTransform.DOScale(size*rate, 0.15f));
            s.Append(ImageEquipment.rectTransform.DOScale(size, 0.1f));
            s.SetAutoKill(true);
            s.PlayForward();
        }
        /// <summary>
        /// Returns the first T found on go or its nearest ancestor, or null if go is null or no
        /// object in the chain has one.
        /// </summary>
        public static T FindInParents<T>(GameObject go) where T : Component
        {
            if (go == null) return null;

            var comp = go.GetComponent<T>();

            if (comp != null)
                return comp;

            var t = go.transform.parent;
            while (t != null && comp == null)
            {
                comp = t.gameObject.GetComponent<T>();
                t = t.parent;
            }
            return comp;
        }

        private GameObject _draggingIcon;
        Canvas _draggingParentCanvas;
    }
}
