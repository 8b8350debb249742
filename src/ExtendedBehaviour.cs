/*
 * Base MonoBehaviour whose print overloads log two or three values joined by colons.
 */
using UnityEngine;

public class ExtendedBehaviour : MonoBehaviour
{
    public void print(object a, object b)
    {
        // For example, print(1, 2) logs "1 : 2".
        MonoBehaviour.print(a + " : " + b);
    }
    
    public void print(object a, object b, object c)
    {
        MonoBehaviour.print(a + " : " + b + " : " + c);
    }
}
