/*
 * A SauceController subclass that adds no members of its own.
 */
using UnityEngine;

public class Ketchup : SauceController
{
    
}
