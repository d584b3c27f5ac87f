using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float lifeTime = 1;
    float activeTime;
    // Start is called before the first frame update
    void Start()
    {
        activeTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        activeTime += Time.deltaTime;
        // Uses scaled time, so a zero timeScale halts the countdown. A lifeTime of 0 destroys on
        // the first Update.
        if (activeTime> lifeTime)
        {
            GameObject.Destroy(this.gameObject);
        }     
    }
}
