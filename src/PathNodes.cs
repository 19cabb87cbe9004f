/*
 * Gives the index in adjacentNodes of the neighbour whose name matches source, skipping null
 * entries, and returns 4 when none matches.
 */
using UnityEngine;

public class PathNodes : MonoBehaviour {
	[Header("GameObjects")]
	public	GameObject[] adjacentNodes;

	public int returnDirection(GameObject source) {
		for (int item = 0; item < adjacentNodes.Length; item++) {
		

			if (adjacentNodes [item] != null && source.name.Equals (adjacentNodes [item].name)) {

			
				return item;
			}

		}

		return 4;
	}
}
