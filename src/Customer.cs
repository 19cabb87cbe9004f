/*
 * Moves one restaurant customer from the entrance to a table, to a bench or back out, using
 * chained LeanTween moves over arrays of node objects. customerArriveAtResturent starts the walk
 * in. placementOnSeating asks customerManager for a free table. moveTowards then builds a ring
 * path of table nodes, and movePlayerToTable follows it node by node until playerReachedOnTable
 * hands off to the manager, the bench route or the exit. A patience coroutine either runs out and
 * calls customerTimeOver, or stopTime ends it when the customer leaves the bench or has eaten. The
 * boolean flags carry state between the tween callbacks, and commonThingsOnCustomerSendBack clears
 * them when the customer is deactivated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Customer : MonoBehaviour
{
    [Header("Managers")]
    public CustomerManager customerManager;
    /// <summary>
    /// Freed by changeCanvasAndParent and reset by resetCustomer; when both chair and bench are
    /// set, the chair takes precedence.
    /// </summary>
    public Chair chair;
    public Bench bench;

    [Header("GameObjects")]
    public GameObject sourceNode;
    public GameObject[] enterPosition;
    public GameObject[] exitPosition;
    public GameObject[] tableNodeObjects;
    public GameObject[] benchNodeObjects;
    public GameObject archPosition;
    public Sprite[] expressions;


    /// <summary>
    /// sourceIndex is the index of sourceNode in tableNodeObjects, and movePlayerToTable updates
    /// both together at each step.
    /// </summary>
    [Header ("Other Variables")]
    public int sourceIndex;

    [Header("Other Variables")]
    public int destinitionIndex;
    /// <summary>
    /// Only its length is read here, as the size of the node ring that shortestPathAlgorithm wraps
    /// around.
    /// </summary>
    public int[] tableNodeIndexes;
    public int[] benchNodeIndexes;
    public float reward;
    /// <summary>
    /// 0 before waiting, 1 once the patience timer starts, 2 after half the patience time; also the
    /// divisor for the reward passed to playPArticles.
    /// </summary>
    public int customerState=0;
    /// <summary>
    /// Patience in seconds; the timer counts down from this value by one each second.
    /// </summary>
    public float time;
    public bool isTimeOut;
    /// <summary>
    /// Kept so stopTime and resetCustomer can stop the running patience timer.
    /// </summary>
    private Coroutine customerWaitCoroutine;

    public bool isMale;
    public bool iscustomerRoaming = false;

    public bool isCustomerGoingHome = false;
    /// <summary>
    /// Node indices still to visit; moveTowards and the make...List methods append to it, and the
    /// movement methods clear it on arrival.
    /// </summary>
    public List<int> shortestPathList = new List<int>();
    public bool isCustomerWaiting = false;
    public bool isSeatedOnTable = false;
    public bool isSeatedOnBench = false;
    public bool isTableFound = false;
    public bool isRoundingInTable = false;
    public bool isTimeStarted;
    /// <summary>
    /// Position in shortestPathList of the node currently being walked to.
    /// </summary>
    public int movementCounter;
    public int timeToReachOnFirstNode;
    public Animator playerAnimation;
    public float PlayerSpeed = 5f;
    public bool isInResturent = false;

    public List<GameObject> orderListCustomer = new List<GameObject>();

    void Start()
    {
    }

    /// <summary>
    /// Stores a reference to the caller's list, not a copy, then starts the customer at the first
    /// entrance point and begins the walk-in route.
    /// </summary>
    public void customerArriveAtResturent(List<GameObject> orderList)
    {
        orderListCustomer.Clear();
        orderListCustomer = orderList;
        isInResturent = true;
        gameObject.SetActive(true);
        transform.position = enterPosition[0].transform.position;
        placementOnSeating(false);
    }


    /// <summary>
    /// Stops the timer and frees the bench, then walks to bench node 1 and on to table node 0
    /// before asking for a table. sourceIndex and sourceNode are set to node 0 first, so the path
    /// search starts there.
    /// </summary>
    public void sendCustomerToTableFromBench()
    {
        stopTime();
        isSeatedOnBench = false;
        sourceIndex = 0;
        sourceNode = tableNodeObjects[0];
        changeCanvasAndParent();
        transform.GetComponent<Canvas>().sortingOrder = 4;
        playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkLeft);
        LeanTween.move(gameObject, benchNodeObjects[1].transform.position, bench.timeToLeave).setOnComplete(() =>
        {
            playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkFront);
            LeanTween.move(gameObject, sourceNode.transform.position, 1).setOnComplete(() =>
            {
                placementOnSeating(true);
            });
        });
    }


    /// <summary>
    /// With false the customer first walks in through enterPosition[1] and [2] to sourceNode (3 +
    /// 1.5 + 1.5 seconds) and then paths to the table. With true it paths at once. If no table is
    /// free, it walks in to enterPosition[2], turns back, leaves through exitPosition[0] and is
    /// deactivated.
    /// </summary>
    public void placementOnSeating(bool searchedForPath)
    {
        if (customerManager.isAnyTebleFree()) {
            isTableFound = true;
            destinitionIndex = customerManager.whichTableIsFree();
            iscustomerRoaming = true;
            if (searchedForPath)
            {
                moveTowards(destinitionIndex);
            }
            else
            {
                playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkFront);
         
                changeLayer();
                LeanTween.move(gameObject, enterPosition[1].transform.position, 3).setOnComplete(() =>
                {
                    // The sorting order drops to 1 for the middle entrance leg and rises to 3 for
                    // the last one.
                    transform.GetComponent<Canvas>().sortingOrder = 1;
                    LeanTween.move(gameObject, enterPosition[2].transform.position, 1.5f).setOnComplete(() =>
                    {
                        transform.GetComponent<Canvas>().sortingOrder = 3;
                        LeanTween.move(gameObject, sourceNode.transform.position, 1.5f).setOnComplete(() =>
                        {
                            changeLayer();
                            moveTowards(destinitionIndex);
                        });
                    });
                });
            }
        }
        else
        {
          isCustomerGoingHome=true;
          destinitionIndex=0;

          playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkFront);
          LeanTween.move(gameObject, enterPosition[1].transform.position, 3).setOnComplete(() =>
          {
              LeanTween.move(gameObject, enterPosition[2].transform.position, 1.5f).setOnComplete(() =>
              {
                  isCustomerWaiting=false;
                  playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkDown);
                  LeanTween.move(gameObject, enterPosition[1].transform.position, 1.5f).setOnComplete(() =>
                  {
                      transform.GetComponent<Canvas>().sortingOrder = 6;
                      LeanTween.move(gameObject, exitPosition[0].transform.position, 3).setOnComplete(() =>
                      {
                          // Flags are cleared before deactivation so a later
                          // customerArriveAtResturent starts from a clean state.
                          commonThingsOnCustomerSendBack();
                          this.gameObject.SetActive(false);
                          chair=null;
                      });
                  });
              });
          });
        }
    }

 /// <summary>
 /// Appends bench indices 0, 1 and 2 in order without clearing the list; the content is the same as
 /// makeShortestPathListForRoamingCustomers.
 /// </summary>
 public void makeShortestPartList()
{
  shortestPathList.Add(benchNodeIndexes[0]);
  shortestPathList.Add(benchNodeIndexes[1]);
  shortestPathList.Add(benchNodeIndexes[2]);
}

 public void makeShortestPathListForRoamingCustomers()
  {
    shortestPathList.Add(benchNodeIndexes[0]);
    shortestPathList.Add(benchNodeIndexes[1]);
    shortestPathList.Add(benchNodeIndexes[2]);
  }

  /// <summary>
  /// Tells the chair or bench it is free, snaps to that seat's position, resets destinitionIndex to
  /// 0 and reparents the customer under customerManager with sorting order 4.
  /// </summary>
  public void changeCanvasAndParent()
  {
    if (chair != null ) {
      chair.chairIsFree();
      transform.position = chair.tableChairPosition.transform.position;
    }
    else if(bench != null)
    {
      bench.benchIsFree();
      transform.position = bench.customerDestinition.transform.position;
    }
    destinitionIndex = 0;
    transform.GetComponent<Canvas>().sortingOrder = 4;
    transform.SetParent(customerManager.transform);
  }

  /// <summary>
  /// Cancels running tweens so an older chain's callback cannot keep moving the object. When
  /// already at the target, the list holds just that node, so movePlayerToTable still makes one
  /// step and fires its arrival handling.
  /// </summary>
  public void moveTowards(int destinitionIndex)
  {
    LeanTween.cancel(gameObject);
    if (sourceIndex != destinitionIndex)
    {
      shortestPathList = shortestPathAlgorithm(destinitionIndex);
    }
    else
    {
        shortestPathList.Add(destinitionIndex);
    }
    movementCounter = 0;
    movePlayerToTable();
  }


  /// <summary>
  /// Sets draw order from the y position relative to archPosition. While on the table ring, only a
  /// position above the arch changes it (to 4). Before a table is found, above gives 1 and below
  /// gives 4. Otherwise the order is left unchanged.
  /// </summary>
  public void changeLayer()
  {
        if(isRoundingInTable)
        {
          if(transform.position.y > archPosition.transform.position.y)
          {
            transform.GetComponent<Canvas>().sortingOrder = 4;
          }
        }
        else if(!isTableFound)
        {
          if(transform.position.y > archPosition.transform.position.y)
          {
            transform.GetComponent<Canvas>().sortingOrder = 1;
          }
          else{
            transform.GetComponent<Canvas>().sortingOrder = 4;
          }
        }
  }

  /// <summary>
  /// Moves to one path node per call and recurses from the tween callback until pathLength steps
  /// are done, then clears the path and calls playerReachedOnTable. Example: path [3,4,0] visits
  /// nodes 3, 4, then 0, leaving sourceIndex at 0.
  /// </summary>
  public void movePlayerToTable()
  {
    isRoundingInTable = true;
    int pathLength = shortestPathList.Count;
    changeLayer();
    // Direction is read before sourceNode is updated, so it compares the node being left with the
    // next one.
    changeDirections(sourceNode, tableNodeObjects[shortestPathList[movementCounter]]);
    sourceIndex = shortestPathList[movementCounter];
    sourceNode = tableNodeObjects[shortestPathList[movementCounter]];
    // setSpeed makes the move run at PlayerSpeed instead of the .3 second duration, so longer
    // edges take longer.
    LeanTween.move(gameObject, tableNodeObjects[shortestPathList[movementCounter]].transform.position, .3f).setSpeed(PlayerSpeed).setOnComplete(() =>
      {
        movementCounter++;
        if (movementCounter < pathLength)
        {
          LeanTween.cancel(transform.gameObject);
          movePlayerToTable();
          changeLayer();
        }
        else
        {
          movementCounter = 0;
          changeLayer();
          shortestPathList.Clear();
          playerReachedOnTable();
        }
      });
    }

    /// <summary>
    /// Same stepping as movePlayerToTable but over benchNodeObjects, with sorting order held at 4;
    /// it ends by handing the object to customerManager.
    /// </summary>
    public void movePlayerToBench()
    {
      isRoundingInTable = false;
      int pathLength = shortestPathList.Count;
      changeDirections(sourceNode, benchNodeObjects[shortestPathList[movementCounter]]);
      sourceIndex = shortestPathList[movementCounter];
      sourceNode = benchNodeObjects[shortestPathList[movementCounter]];
      LeanTween.move(gameObject, benchNodeObjects[shortestPathList[movementCounter]].transform.position, .3f).setSpeed(PlayerSpeed).setOnComplete(() =>
        {
          movementCounter++;
          transform.GetComponent<Canvas>().sortingOrder = 4;
          if (movementCounter < pathLength)
          {
            LeanTween.cancel(transform.gameObject);
            movePlayerToBench();
          }
          else
          {
            movementCounter = 0;
            shortestPathList.Clear();
            playerReachedOnBench();
          }
        });

      }
      public void playerReachedOnBench()
      {
        customerManager.playerReachedOnBench(gameObject);
      }

  /// <summary>
  /// Maps the code returned by the source node's PathNodes: 0 walkDown, 1 walkFront, 2 walkRight, 3
  /// walkLeft; any other value keeps the current animation.
  /// </summary>
  public void changeDirections(GameObject sourcePosition, GameObject destinationObject)
  {
    int direction;
    direction = sourcePosition.GetComponent<PathNodes>().returnDirection(destinationObject);
    if (direction == 0) {
      playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkDown);
    }
    else if (direction == 1)
    {
      playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkFront);
    }
    else if (direction == 2)
    {
      playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkRight);
    }
    else if (direction == 3)
    {
      playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkLeft);
    }
  }


  /// <summary>
  /// Steps both ways around a ring of tableNodeIndexes.Length nodes and returns the shorter list,
  /// which excludes the start and ends at the destination; on a tie the backward list wins. Example
  /// with 5 nodes, from 0 to 3: forward gives [1,2,3], backward gives [4,3], so [4,3] is returned.
  /// Both lists are empty when source equals destination, a case moveTowards avoids.
  /// </summary>
  public  List<int> shortestPathAlgorithm(int destinitionIndex)
  {

      int currentIndex = sourceIndex;
      List<int> indexList1 = new List<int>();
      List<int> indexList2 = new List<int>();

      while (currentIndex != destinitionIndex)
      {
          currentIndex++;
          if (currentIndex == tableNodeIndexes.Length)
          {
              currentIndex = 0;
          }
          indexList1.Add(currentIndex);
      }

      currentIndex = sourceIndex;

      while (currentIndex != destinitionIndex)
      {
          currentIndex--;
          // Below zero it jumps to Length without recording it, so the next decrement lands on
          // Length - 1, the last node.
          if (currentIndex < 0)
          {
              currentIndex = tableNodeIndexes.Length;
          }
          else
          {

              indexList2.Add(currentIndex);
          }
      }
      if (indexList1.Count < indexList2.Count)
      {
          return indexList1;
      }
      else
      {
          return indexList2;
      }
  }

  public void exitOfCarCustomer(float timeToLeave)
  {
      transform.GetComponent<Canvas>().sortingOrder = 1;
      playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkFront);
      StartCoroutine(carCustomerReachOnCar(timeToLeave));
  }

  /// <summary>
  /// Waiting as long as the tween lets each leg finish before the next one starts. For a customer
  /// seated on a bench, each later leg is 3 seconds shorter, for example 8, 5, 2.
  /// </summary>
  IEnumerator carCustomerReachOnCar(float timeToLeave)
  {
    isCustomerWaiting = false;
      for (int i = 0; i < exitPosition.Length; i++)
      {
          LeanTween.move(transform.gameObject, exitPosition[i].transform.position, timeToLeave);
          yield return new WaitForSeconds(timeToLeave);
          if (i != exitPosition.Length - 1)
          {
              changeDirections(exitPosition[i], exitPosition[i + 1]);
          }
          if (isSeatedOnBench) {
            timeToLeave -= 3;
          }
      }
    commonThingsOnCustomerSendBack();
    this.gameObject.SetActive(false);
    chair=null;
    isInResturent = false;
  }

  /// <summary>
  /// Walks out through enterPosition[2] and [1] (1.5 seconds each) and exitPosition[0] (3 seconds),
  /// then clears state and deactivates.
  /// </summary>
  public void exitOfNonCarCustomer()
  {
    isCustomerWaiting = false;
    playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkDown);
    LeanTween.move(gameObject, enterPosition[2].transform.position, 1.5f).setOnComplete(() =>
    {
        LeanTween.move(gameObject, enterPosition[1].transform.position, 1.5f).setOnComplete(() =>
        {
            transform.GetComponent<Canvas>().sortingOrder = 6;
            LeanTween.move(gameObject, exitPosition[0].transform.position, 3).setOnComplete(() =>
            {
                commonThingsOnCustomerSendBack();
                this.gameObject.SetActive(false);
                chair = null;
            });
        });
    });
  }

  /// <summary>
  /// Acts only while going home: above the arch draws at 1, below at 6, and exactly at the arch's y
  /// nothing changes.
  /// </summary>
  public void changeLayerForNoCarcustomerGoing()
  {
   if(transform.position.y > archPosition.transform.position.y && isCustomerGoingHome)
   {
     transform.GetComponent<Canvas>().sortingOrder = 1;
   }
   else if (transform.position.y < archPosition.transform.position.y && isCustomerGoingHome)
   {
     transform.GetComponent<Canvas>().sortingOrder = 6;
   }
 }

 /// <summary>
 /// Stops the timer only if it started and has not run out; after a time-out the coroutine has
 /// already ended on its own.
 /// </summary>
 public void stopTime()
 {
   if (isTimeStarted && !isTimeOut)
   {
     StopCoroutine(customerWaitCoroutine);
   }
 }

/// <summary>
/// Unity does not run coroutines on an inactive object, so an inactive customer gets no timer.
/// </summary>
public void customerStartedWaiting()
{
  if(this.gameObject.activeSelf)
  {
    customerWaitCoroutine = StartCoroutine(runTimerOfPatienceBar());
  }
}

 /// <summary>
 /// Counts down once per second from time and pushes the remaining ratio to the chair on each tick.
 /// Example with time 10: ratios go 1.0, 0.9 and so on down to 0.0, and the state becomes 2 when 5
 /// seconds remain. After the tick with ratio 0, it notifies customerManager, sets isTimeOut and
 /// sends the customer away.
 /// </summary>
 IEnumerator runTimerOfPatienceBar()
 {
   isTimeStarted = true;
   iscustomerRoaming = false;
   float timeToDecrease = time;
   float halfTime = time/2;
   float realTime = timeToDecrease;
   float ratioOfPatienceBar = timeToDecrease / realTime;
   customerState=1;
   while (true)
   {

     if (timeToDecrease <= halfTime)
     {
       customerState=2;
     }
     ratioOfPatienceBar = timeToDecrease / realTime;
     if (chair != null) {
         chair.patienceBarRatio(ratioOfPatienceBar);
     }
     if (timeToDecrease <= 0)
     {
       break;
     }
     timeToDecrease--;
     yield return new WaitForSeconds(1);
   }
   customerManager.customerTimeOutAndLeave ();
   isTimeOut = true;
   customerTimeOver();

 }

 /// <summary>
 /// Stops the patience timer first so a time-out cannot fire during the post-meal wait.
 /// </summary>
 public void customerHasEatenAll()
 {
   stopTime();
   StartCoroutine(waitForSomeTimeAfterEating());
 }

 IEnumerator waitForSomeTimeAfterEating()
 {
   // The int overload of Random.Range excludes 7, so the wait is 3 to 6 whole seconds.
   yield return new WaitForSeconds(UnityEngine.Random.Range(3,7));
   customerTimeOver();
   if (chair != null) {
     // The cast binds to reward before the division, so this is integer division: a reward of 10
     // gives 10 at state 1 and 5 at state 2.
     chair.playPArticles((int)reward/customerState);
   }
   customerManager.customerGoneSendNext();

 }

 /// <summary>
 /// A bench customer leaves via bench node 1 and the entrance exit route. A table customer walks to
 /// its chair's sourceNode and then paths to node 0 with isCustomerGoingHome set, so
 /// playerReachedOnTable sends it out. A customer in neither seat only gets the log line.
 /// </summary>
 public void customerTimeOver()
 {
   Debug.Log("Time Over");

    if (isSeatedOnBench)
    {
      playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkLeft);
      changeCanvasAndParent();
      LeanTween.move(gameObject, benchNodeObjects[1].transform.position, bench.timeToLeave).setOnComplete(() =>
      {
        playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkDown);
        exitOfNonCarCustomer();
      });
    }
    else if (isSeatedOnTable)
    {
      isCustomerGoingHome = true;
      destinitionIndex = 0;
      // The path search starts from sourceIndex, so it must be taken from the chair before
      // moveTowards runs.
      sourceIndex = chair.sourceIndex;
      changeCanvasAndParent();
      playerAnimation.SetInteger(GameConstants.stateOfPlayer, chair.upNumberForWalkNonCar);
      LeanTween.move(gameObject, chair.sourceNode.position, chair.wait).setOnComplete(() =>
      {
        moveTowards(destinitionIndex);
      });
    }


 }

 /// <summary>
 /// Checked in this order: a customer going home leaves; a found table is reported to
 /// customerManager; a roaming customer without a table walks the three bench nodes.
 /// </summary>
 public void playerReachedOnTable()
 {
   if (isCustomerGoingHome)
   {
     playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkDown);
     transform.GetComponent<Canvas>().sortingOrder = 1;
     exitOfNonCarCustomer();
     Debug.Log("Going Back after eating");
   }
   else if (isTableFound)
   {
       customerManager.playerReachedOnTable(destinitionIndex, this.gameObject);
   }
   else if (iscustomerRoaming)
   {
     playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkRight);
     makeShortestPathListForRoamingCustomers();
     movePlayerToBench();
   }
 }

 /// <summary>
 /// Clears only the state flags; customerState, reward, bench and the order list keep their values,
 /// and callers null chair themselves.
 /// </summary>
 public void commonThingsOnCustomerSendBack()
 {
   isTimeOut = false;
   iscustomerRoaming = false;
   isCustomerGoingHome = false;
   isCustomerWaiting = false;
   isSeatedOnTable = false;
   isSeatedOnBench = false;
   isTableFound = false;
   isRoundingInTable = false;
   isTimeStarted = false;
   isInResturent = false;
 }

  /// <summary>
  /// Removes the customer at once: cancels tweens and the timer, jumps to exitPosition[0] in 0.1
  /// seconds, then clears flags, deactivates, and frees the chair through resetChair or else the
  /// bench.
  /// </summary>
  public void resetCustomer()
  {
    LeanTween.cancel(this.gameObject);
    if (customerWaitCoroutine != null) {
      StopCoroutine(customerWaitCoroutine);
    }
    LeanTween.move(gameObject, exitPosition[0].transform.position, .1f).setOnComplete(() =>
    {
        commonThingsOnCustomerSendBack();
        this.gameObject.SetActive(false);
        if (chair != null) {
          chair.resetChair();
        }
        else if (bench != null) {
          bench.benchIsFree();
        }
        transform.GetComponent<Canvas>().sortingOrder = 6;
    });
  }
}
