/*
 * Scroll axis choice for the circular scroll view: horizontal or vertical.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace CircularScrollView
{
    public enum e_Direction
    {
        Horizontal,
        Vertical
    }
}
