/*
 * Moves the object along its local x axis at five units per second.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    
    void Start()
    {
        
    }


    void Update()
    {
        this.transform.Translate(Vector3.right * Time.deltaTime*5);
    }
}
