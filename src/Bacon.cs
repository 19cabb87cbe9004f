/*
 * Declares Bacon as an Item subtype with an empty Start method.
 */
using UnityEngine;

public class Bacon : Item
{
    void Start () {

	}


}
