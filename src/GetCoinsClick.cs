/*
 * Handles a tap on a coin icon: it detaches the icon from its chair, hides it and plays a
 * flying-coin animation, then after 2.5 seconds credits rewardOfCustomer through gameManager and
 * destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GetCoinsClick : MonoBehaviour,IPointerClickHandler {
  public GameManager gameManager;
  public int rewardOfCustomer;
  public Chair chair;
  public Transform[] coinsPositions;

  public void OnPointerClick(PointerEventData eventData)
  {
    clickOnCoinsForGet();
  }

  /// <summary>
  /// coinsChairHas is cleared first so the chair stops pointing at this object, which the coroutine
  /// destroys.
  /// </summary>
  public void clickOnCoinsForGet()
  {
    if (chair != null) {
        chair.coinsChairHas = null;
    }
    GetComponent<Image>().enabled = false;
    SoundManager._instance.coinsThroughSound (1);
    StartCoroutine (playCoinsAnimation());
  }

  IEnumerator playCoinsAnimation()
  {
      BezierAnimationHandler.instance.InstantiateBezierObject(this.gameObject.transform.position," ",rewardOfCustomer);
      yield return new WaitForSeconds(2.5f);
      gameManager.giveRewardToCustomer(rewardOfCustomer);
      SoundManager._instance.coinsAddSound(1);
      Destroy(this.gameObject);
  }
}
