/*
 * Moves its rigidbody straight along z from the origin at 10 units per second using MovePosition,
 * keeping x and y at 0.
 */
using UnityEngine;

public class rotateAround : MonoBehaviour
{
    public Transform rotateAroundObject;
    float distance;
    Rigidbody rg;
    void Start()
    {
        rg = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
    // Inside FixedUpdate, Time.deltaTime returns the fixed step, so a 0.02 s step adds 0.2 units.
    distance+= Time.deltaTime*10;

        rg.MovePosition(new Vector3(0, 0, distance));  

    }
    void Update()
    {
        
    }
}
