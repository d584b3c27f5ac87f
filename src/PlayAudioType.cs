/*
 * Selects the audio category a sound plays under: Music or Efx.
 */
using UnityEngine;
using UnityEngine.Audio;

public enum PlayAudioType
{
    Music,
    Efx
}
