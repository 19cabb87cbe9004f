/*
 * Runs the popcorn machine's cooking cycle. startAnimation places an item into the first free
 * slot, shows its sprite in the small order box and starts makingStart, which marks the item
 * cooked after five seconds. A cooked item moves to a free stool at once, or waits in its slot
 * until stoolIsFree is called. While the saved TutorialStep is below 3, each finished cook also
 * advances the Match3_Loader tutorial.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class PopCorn : Machines {
	void Start () {

	}

	public override void startAnimation (GameObject item)
	{
		if(!isWorking && !isLocked) {
			for(int item1 = 0; item1 < itemsInMachineStatus.Length; item1++) {
				
				// Only the lowest free slot is filled, and break stops the search after one
				// placement.
				if(itemsInMachineStatus[item1] == true) {
					
					item.SetActive(true);
					underCookingObjects.Add(item);
					queuOfItemForPrepare.Remove(item);
					item.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
					item.GetComponent<RectTransform>().sizeDelta = new Vector2(40f,40f);
					itemsInMachineStatus[item1] = false;
					SoundManager._instance.itemPlacedSound(1f);
					itemInMachine[item1] = item;
					itemInMachine[item1].GetComponent<Item>().machinePositionNumber = item1;
					for(int item8 = 0; item8 < animators.Length; item8++) {
						animators[item8].enabled = true;
					}
					// The preview icon is set only after the move and both scale tweens end,
					// roughly 0.7 seconds later; item1 keeps the slot index from the break.
					LeanTween.move(item,transform.position,.3f).setOnComplete(()=>{
						item.GetComponent<Image>().color = new Color(1f,1f,1f,0f);
						smallOrderBox.SetActive(true);
						LeanTween.scale(smallOrderBox,new Vector3(1.1f,1.1f,1.1f),.2f).setOnComplete(()=>{
							LeanTween.scale(smallOrderBox,Vector3.one,.2f).setOnComplete(()=>{
								
								smallOrderBoxItems[item1].GetComponent<Image>().sprite = itemInMachine[item1].GetComponent<Image>().sprite;
								smallOrderBoxItems[item1].GetComponent<Image>().SetNativeSize();
								smallOrderBoxItems[item1].gameObject.SetActive(true);
							});
						});
					});
					
					isWorking = true;
					
					// Only the newest cooking coroutine is kept; stopMacking stops every cook.
					machineMakingCoroutine = StartCoroutine(makingStart(itemInMachine[item1],item1));
					break;
				}
			}
		}
		
		// Any free slot left over resets isWorking, so isWorking ends true only when every slot is
		// filled.
		for(int item1 = 0; item1 < itemsInMachineStatus.Length; item1++) {
			if(itemsInMachineStatus[item1] == true)	{
				isWorking = false;
			}
		}
		
		// Once the machine is full, the order bar is closed and toggle cleared so that the next
		// click opens it again.
		if(isWorking) {
			SoundManager._instance.popUpSound(1f);
			LeanTween.scale(orderBar,new Vector3(1.1f,1.1f,1.1f),.2f).setOnComplete(()=>{
				LeanTween.scale(orderBar,Vector3.one,.2f).setOnComplete(()=>{
					orderBar.gameObject.transform.GetChild(0).gameObject.SetActive(false);
					orderBar.SetActive(false);
				});
				
			});
			
			toggle = false;
		}
	}
	
	IEnumerator makingStart(GameObject item,int itemNumber) {
		
		yield return new WaitForSeconds(5f);
		// All animators stop and return to unit scale, even if another slot is still cooking.
		for(int item1 = 0 ; item1 < animators.Length; item1++) {
			
			animators[item1].enabled = false;
			animators[item1].transform.localScale = Vector3.one;
		}
		if(item != null) {
			item.GetComponent<Item>().isCooked = true;
			// If the stool is taken, the slot stays filled with a cooked item that stoolIsFree
			// moves later.
			if(stool.GetComponent<ItemStool>().isStoolFree) {
				
				itemsInMachineStatus[itemNumber] = true;
				
				smallOrderBoxItems[itemNumber].gameObject.SetActive(false);
				
				stool.GetComponent<ItemStool>().sendItemOnStool(item,scaleOfItem);
				itemInMachine[itemNumber] = null;
			}
			// The tutorial advances whether or not the item reached the stool.
			if(PlayerPrefs.GetInt("TutorialStep",0) <3) {
				Match3_Loader.instance.NextStepOfTutorial(.5f);
			}
			
		}
		
		smallORderBoxEnableDisAble();	
	}
	
	public override void stoolIsFree (bool flag)
	{
		if(stool.GetComponent<ItemStool>().isStoolFree) {
			for(int item = 0; item < itemInMachine.Length; item++) {
				
				// Only the first cooked item in slot order is moved per call; its
				// machinePositionNumber is the same slot index as item.
				if(itemInMachine[item] != null && itemInMachine[item].GetComponent<Item>().isCooked) {
					itemsInMachineStatus[itemInMachine[item].GetComponent<Item>().machinePositionNumber] = true;
					smallOrderBoxItems[itemInMachine[item].GetComponent<Item>().machinePositionNumber].gameObject.SetActive(false);
					stool.GetComponent<ItemStool>().sendItemOnStool(itemInMachine[item],scaleOfItem);
					itemInMachine[item] = null;
					smallORderBoxEnableDisAble();	
					break;
				}
			}
		}
		
	}
	
	public void smallORderBoxEnableDisAble() {
		bool itemIsInBox = false;
		// isWorking is cleared even if other slots still hold items; the box hides only when no
		// preview icon is active.
		isWorking = false;
		for(int item1 = 0; item1 < smallOrderBoxItems.Length; item1++) {
			if(smallOrderBoxItems[item1].activeSelf) {
				itemIsInBox = true;
				break;
			}
		}
		
		if(!itemIsInBox) {
			LeanTween.scale(smallOrderBox,new Vector3(1.1f,1.1f,1.1f),.2f).setOnComplete(()=>{
				LeanTween.scale(smallOrderBox,Vector3.one,.2f).setOnComplete(()=>{
					smallOrderBox.SetActive(false);
				});
				
			});
		}
	}
	
	/// <summary>
	/// Stops every cooking coroutine and resets the animators. Slots are freed by resetMachine.
	/// </summary>
	public override void stopMacking ()
	{
		if(machineMakingCoroutine != null) {
			StopAllCoroutines();
		}
		
		for(int item = 0 ; item < animators.Length; item++) {
			
			animators[item].enabled = false;
			animators[item].transform.localScale = Vector3.one;
		}
		
		// The box is hidden at once, without the pop animation used by smallORderBoxEnableDisAble.
		smallOrderBox.SetActive(false);
	}
}
