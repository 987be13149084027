/*
 * An empty component: Start and Update do nothing.
 */
using UnityEngine;

public class GemCollisionEffect : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
