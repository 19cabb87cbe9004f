/*
 * Declares Chicken as an Item subtype with an empty Start method.
 */
using UnityEngine;

public class Chicken : Item
{
    void Start () {

	}


}
