/*
 * Keeps the camera at the offset it had from the player when Init ran, easing toward it each frame
 * by deltaTime times 5.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    Vector3 offset = new Vector3();
    Transform _player = null;
    bool _init;

    public void Init(Transform player)
    {
        _player = player;
        offset = _player.position - this.transform.position;
        _init = true;
    }
    void Update()
    {
        if (!_init)
        {
            return;
        }
        this.transform.position = Vector3.Lerp(this.transform.position, _player.position - offset, Time.deltaTime * 5);
    }
}
