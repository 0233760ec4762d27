/*
 * A PlayerController subclass that adds no members of its own.
 */
using UnityEngine;

public class Hotdog : PlayerController
{
    
}
