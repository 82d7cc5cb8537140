/*
 * Spawns the prefab at this object's pose whenever a counter, advanced each frame by
 * Controls.SimSpeed, passes 20.
 */
using UnityEngine;

[System.Serializable]
public class Projectors : MonoBehaviour
{
    public GameObject prefab;
    public Controls Controls;
    private float Counter;

    public virtual void Update()
    {
        if (Counter > 20)
        {
            Instantiate(prefab, transform.position, transform.rotation);
            Counter = 0;
        }

        Counter += Controls.SimSpeed;
    }
}
