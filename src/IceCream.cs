/*
 * Runs the ice cream machine's cooking cycle. startAnimation puts an item into the first free
 * slot, tweens it onto the machine and shows its sprite in the small order box, then makingStart
 * marks it cooked after five seconds. A cooked item goes to the stool straight away if the stool
 * is free. Otherwise it stays in its slot until stoolIsFree passes it on. itemsInMachineStatus,
 * where true means free, itemInMachine and smallOrderBoxItems are parallel arrays indexed by slot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class IceCream : Machines {
	void Start () {
		
	}

	public override void startAnimation (GameObject item)
	{
		if(!isWorking && !isLocked) {
			for(int item1 = 0; item1 < itemsInMachineStatus.Length; item1++) {

				// The lowest free slot takes the item, and break makes sure only one slot is
				// filled per call.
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
					// The preview sprite is copied only after the 0.3 second move and two 0.2
					// second scale tweens finish; the lambdas read item1 as it stood at the break.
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

					// Only the latest cooking coroutine is kept; stopMacking stops every cook.
					machineMakingCoroutine = StartCoroutine(makingStart(itemInMachine[item1],item1));
					break;
				}
			}
		}

		// With two slots, filling slot 0 leaves slot 1 free, which resets isWorking to false.
		// Filling slot 1 last leaves none free, so isWorking stays true.
		for(int item1 = 0; item1 < itemsInMachineStatus.Length; item1++) {
			if(itemsInMachineStatus[item1] == true)	{
				isWorking = false;
			}
		}

		// A full machine closes the order bar and clears toggle, so the next click takes the
		// opening branch.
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
		for(int item1 = 0 ; item1 < animators.Length; item1++) {
			
			animators[item1].enabled = false;
			animators[item1].transform.localScale = Vector3.one;
		}
		if(item != null) {
			item.GetComponent<Item>().isCooked = true;
			// If the stool is taken, the item stays in its slot marked cooked for stoolIsFree to
			// collect.
			if(stool.GetComponent<ItemStool>().isStoolFree) {

				itemsInMachineStatus[itemNumber] = true;
				
				smallOrderBoxItems[itemNumber].gameObject.SetActive(false);
				
				stool.GetComponent<ItemStool>().sendItemOnStool(item,scaleOfItem);
				itemInMachine[itemNumber] = null;
			}

		}

		smallORderBoxEnableDisAble();	
	}

	public override void stoolIsFree (bool flag)
	{
		if(stool.GetComponent<ItemStool>().isStoolFree) {
			for(int item = 0; item < itemInMachine.Length; item++) {

				// At most one cooked item moves per call, lowest index first;
				// machinePositionNumber matches item because startAnimation stored the slot index.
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
		// isWorking is cleared on every call, even while other slots still hold items, and
		// startAnimation then searches for a free slot.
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

	public override void stopMacking ()
	{
		if(machineMakingCoroutine != null) {
			// StopAllCoroutines ends every coroutine on this component, not only the stored one,
			// and slot flags are left unchanged.
			StopAllCoroutines();
		}

		for(int item = 0 ; item < animators.Length; item++) {
			
			animators[item].enabled = false;
			animators[item].transform.localScale = Vector3.one;
		}

		smallOrderBox.SetActive(false);
	}
}
