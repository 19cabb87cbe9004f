/*
 * Declares Cup1 as an Item subtype with an empty Start method.
 */
using UnityEngine;

public class Cup1 : Item
{
    void Start () {

	}


}
