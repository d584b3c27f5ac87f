/*
 * Callback delegate that reports progress as a single double value.
 */
using UnityEngine;

public delegate void UnziProgress(double index);
