/*
 * Base component for the machine types. It holds the slot arrays, queues and UI references that
 * the subclasses use, and it opens or closes the order bar when the machine is clicked. Subclasses
 * override startAnimation, stopMacking and stoolIsFree. resetMachine empties the queues, destroys
 * items still in slots, marks every slot free, then calls the subclass's stopMacking and resets
 * the stool.
 */
using UnityEngine;
using System.Collections.Generic;
using BitBenderGames;
public class Machines : MonoBehaviour {

	[Header("Managers")]
	public	MachineManager machineManager;

	[Header("Enumraton")]
	public	ItemType machineType;

	[Header("Game Objects")]
	public GameObject unlockMachineRefer;
	public	GameObject orderBar;
	public	GameObject smallOrderBox;
	public	GameObject[] smallOrderBoxItems;
	public 	GameObject	stool;
	public	GameObject[] itemInMachine;
	/// <summary>
	/// Parallel to itemInMachine: true marks a free slot, false a filled one.
	/// </summary>
	public	bool[] itemsInMachineStatus;
	public	bool isWorking;
	public	float scaleOfItem;
	public	bool toggle;
	public 	bool isLocked;
	public	int machineNumber;
	public	Item[] items;

	public Coroutine machineMakingCoroutine;

	public	Animator[] animators;


	[Header("Other Varibales")]
	public	List<GameObject> queuOfItemForPrepare = new List<GameObject>();
	public	List<GameObject> underCookingObjects = new List<GameObject>();

	void Start () {
	}

	public void clickOnMachine() {
		if(machineManager.gameManager.levelNumber > 1) {
			for(int item = 0; item < items.Length; item++) {
				items[item].transform.parent.gameObject.SetActive(true);
			}
		}
		MobileTouchCamera.Instance.setDragMode(false);
		// toggle flips even when isWorking blocks opening, so the next click runs the closing
		// branch.
		if(!toggle ) {
			
			toggle = true;
		
			if(!isWorking) {
				orderBar.SetActive(true);
				SoundManager._instance.popUpSound(1f);
				LeanTween.scale(orderBar,new Vector3(1.1f,1.1f,1.1f),.2f).setOnComplete(()=>{
					LeanTween.scale(orderBar,Vector3.one,.2f).setOnComplete(()=>{
						// The bar's first child appears only after the 1.1 to 1 pop finishes,
						// about 0.4 seconds.
						orderBar.transform.GetChild(0).gameObject.SetActive(true);
						if(PlayerPrefs.GetInt("TutorialOfShopingRun1",0) == 0) {
							PlayerPrefs.SetInt("TutorialOfShopingRun1",1);
						}
					});
				
				});

				machineManager.orderBoxOpenDoOffOtherOpenOderBox(machineNumber);

			}
				
		}
		else {
			toggle = false;

			SoundManager._instance.popDownSound(1f);

			LeanTween.scale(orderBar,new Vector3(1.1f,1.1f,1.1f),.2f).setOnComplete(()=>{
				LeanTween.scale(orderBar,Vector3.one,.2f).setOnComplete(()=>{
					orderBar.SetActive(false);
					orderBar.transform.GetChild(0).gameObject.SetActive(false);
				});
			
			});
		}
	}

	/// <summary>
	/// Closes the order bar the same way as clickOnMachine's closing branch but leaves toggle
	/// unchanged.
	/// </summary>
	public void doOfDialogue() {
		LeanTween.scale(orderBar,new Vector3(1.1f,1.1f,1.1f),.2f).setOnComplete(()=>{
			LeanTween.scale(orderBar,Vector3.one,.2f).setOnComplete(()=>{
				orderBar.SetActive(false);
				orderBar.transform.GetChild(0).gameObject.SetActive(false);
			});
		
		});
	}

	public void startCooking() {

		// Does nothing on an empty queue; only the front item is asked to cook.
		if(queuOfItemForPrepare.Count > 0) {
			queuOfItemForPrepare[0].GetComponent<Item>().clickToCookItem();
		}
	}

	public void startCookingNextItem() {

	}

	public virtual void startAnimation(GameObject item) {
	 
	}

	public	void resetMachine() {
		queuOfItemForPrepare.Clear();
		underCookingObjects.Clear();
		for(int item = 0; item < itemInMachine.Length; item++) {
			if(itemInMachine[item] != null) {
				Destroy(itemInMachine[item]);
			}
		}

		// Every slot is freed here because the subclasses' stopMacking does not touch the flags.
		for(int item = 0; item < itemsInMachineStatus.Length; item++) {
			itemsInMachineStatus[item] = true;

		}
		isWorking = false;

		stopMacking();

		stool.GetComponent<ItemStool>().resetStool();
	}

	public virtual void stopMacking() {

	}

	public virtual void stoolIsFree(bool flag) {

	}

	void Update () {
	
	}
}
