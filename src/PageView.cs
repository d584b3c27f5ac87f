/*
 * Turns a horizontal ScrollRect into pages: Init sizes the content to one viewport width per child
 * and records each page's normalized position, and must run before dragging or pageTo. While
 * dragging, OnDrag holds the view within one page of the current one; OnEndDrag picks a page and
 * Update eases the view toward it. In loop mode the first and last pages act as wrap points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
[AddComponentMenu("UI/PageView")]
public class PageView : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public Action<int> pageTurn;
    private ScrollRect rect;
    private float targethorizontal;
    private bool isDrag;
    private List<float> posList;
    public RectTransform content;
    private float startTime;
    private float startDragHorizontal;
    private float pagePercent;
    private bool openLoop;
    private int currentPageIndex = -1;
    private bool stopMove = true;
    public float smooting = 2f;
    public float sensitivity = 2f;

    public void Init(bool loop = false)
    {
        posList = new List<float>();
        rect = transform.GetComponent<ScrollRect>();
        RectTransform rectTrans = GetComponent<RectTransform>();
        int count = content.transform.childCount;
        float width = count * rectTrans.rect.width;
        content.sizeDelta = new Vector2(width, rectTrans.rect.height);

        for (int i = 0; i < count; i++)
        {
            // Page i sits at normalized position i/(count-1). For example, 4 pages sit at 0,
            // 0.333, 0.667 and 1; a single page sits at 0.
            posList.Add(count > 1 ? i * 1f / (count - 1) : 0f);
        }

        float pageCount = count - 1;
        // Normalized width of one page, 1/3 for 4 pages; OnEndDrag uses it to cap the fling.
        pagePercent = pageCount > 0 ? 1f / pageCount : 1f;

        openLoop = loop;
        if (openLoop)
        {
            // Loop mode starts on page 1, away from the wrap page at index 0.
            currentPageIndex = 1;
            rect.horizontalNormalizedPosition = posList[1];
            return;
        }
        currentPageIndex = 0;
    }

    public void Dispose()
    {
        pageTurn = null;
        targethorizontal = 0f;
        isDrag = false;
        stopMove = true;
        currentPageIndex = -1;
        if (posList != null)
        {
            posList.Clear();
            posList = null;
        }
        pagePercent = 0f;
    }

    private void Update()
    {
        if (!isDrag && !stopMove)
        {
            startTime += Time.deltaTime;
            // Lerping from the current position each frame eases out; t reaches 1 after 1/smooting
            // seconds (0.5 with the default), where the lerp lands exactly on target.
            float t = startTime * smooting;
            rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targethorizontal, t);
            if (t >= 1f)
            {
                stopMove = true;
            }
        }
    }

    public void pageTo(int index, bool isAction)
    {
        if (index >= 0 && index < posList.Count)
        {
            // Animated turns go through SetPageIndex and fire pageTurn; instant jumps set the
            // index without firing it.
            if (isAction)
            {
                targethorizontal = posList[index];
                isDrag = false;
                startTime = 0f;
                stopMove = false;
                SetPageIndex(index);
                return;
            }
            rect.horizontalNormalizedPosition = posList[index];
            currentPageIndex = index;
            return;
        }
        Debug.LogWarning("页码不存在");
    }

    public int GetPageIndex()
    {
        return currentPageIndex;
    }

    private void SetPageIndex(int index)
    {
        if (currentPageIndex != index)
        {
            currentPageIndex = index;
            if (pageTurn != null)
            {
                pageTurn(index);
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
        startDragHorizontal = rect.horizontalNormalizedPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        float posX = rect.horizontalNormalizedPosition;
        // Projects the drag as a fling. With 4 pages, a drag from 0.333 to 0.4 gives target 0.533,
        // under one page away, so the snap picks page 2 instead of page 1.
        float target = posX + (posX - startDragHorizontal) * sensitivity;
        if (Mathf.Abs(target - posX) < pagePercent)
        {
            posX = target;
        }
        posX = posX < 1f ? posX : 1f;
        posX = posX > 0f ? posX : 0f;

        // Nearest page wins; on a tie the lower index is kept, because the comparison is strict.
        int index = 0;
        float offset = Mathf.Abs(posList[index] - posX);
        for (int i = 1; i < posList.Count; i++)
        {
            float temp = Mathf.Abs(posList[i] - posX);
            if (temp < offset)
            {
                index = i;
                offset = temp;
            }
        }

        if (openLoop)
        {
            // Landing on page 0 jumps instantly to the last page and animates to the one before
            // it; landing on the last page jumps to 0 and animates to page 1.
            if (index == 0)
            {
                pageTo(posList.Count - 1, false);
                index = posList.Count - 2;
            }
            else if (index == posList.Count - 1)
            {
                pageTo(0, false);
                index = 1;
            }
            pageTo(index, true);
            return;
        }
        pageTo(index, true);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!gameObject.activeSelf) return;

        float posX = rect.horizontalNormalizedPosition;
        // Clamps to the next or previous page position, keeping the view within one page either
        // side of the current page while dragging.
        if (currentPageIndex + 1 < posList.Count && posX >= posList[currentPageIndex + 1])
        {
            rect.horizontalNormalizedPosition = posList[currentPageIndex + 1];
            return;
        }
        if (currentPageIndex >= 1 && posX < posList[currentPageIndex - 1])
        {
            rect.horizontalNormalizedPosition = posList[currentPageIndex - 1];
        }
    }
}
