using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Adds nothing to Item; it exists so this food can carry its own component type while reusing all
/// of Item's behaviour.
/// </summary>
public class Steak : Item
{
    // Use this for initialization
    void Start()
    {

    }

}
