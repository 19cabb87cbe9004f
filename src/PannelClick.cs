/*
 * Receives pointer clicks through IPointerClickHandler, but the handler and Unity callbacks are
 * empty, so clicks have no effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PannelClick : MonoBehaviour ,IPointerClickHandler {
	public	GameManager gameManager;
	void Start () {
	
	}
	

	void Update () {
	
	}

	public void OnPointerClick(PointerEventData eventData) {
	}
}
