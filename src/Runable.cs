/*
 * Parameterless void callback delegates, one general and one for scheduler callbacks.
 */
using UnityEngine;

public delegate void Runable();

public delegate void SchedulerCallback();
