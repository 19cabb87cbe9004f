/*
 * Fills a fixed set of customer slots at random from a pool when the scene starts, then relays
 * customer requests about tables, benches, rewards and departures to the GameManager. The methods
 * that act on slots scan the customer array in order and stop at the first match, so customers are
 * dispatched in array order.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class CustomerManager : MonoBehaviour
{
    [Header("Managers")]
    public GameManager gameManager;

    public Customer[] customer;
    public List<Customer> customerList;

    void Start()
    {
        generateRandomCustomer();
    }

    /// <summary>
    /// Picks customer.Length distinct entries at random by removing each pick from customerList, so
    /// customerList needs at least that many entries. The second loop adds the picks back, leaving
    /// the pool with the same members but with the picked ones at its end. For a pool [A,B,C,D] and
    /// 2 slots that pick C and then A, the slots become [C,A] and the pool becomes [B,D,C,A].
    /// </summary>
    public void generateRandomCustomer()
	{
        int temp = 0;
		for (int i = 0; i < customer.Length; i++)
        {
            temp = Random.Range(0, customerList.Count);
            customer[i] = customerList[temp];
            customerList.RemoveAt(temp);
        }


        for (int i = 0; i < customer.Length; i++)
        {
            customerList.Add(customer[i]);
        }
        
	}
    public bool isAnyTebleFree()
    {
       return gameManager.anyTableFree();
    }
    public bool isAnyBenchFree() {
        return gameManager.anyBenchFree();
    }
    public int whichTableIsFree()
    {
       return gameManager.whichTableIsFree();
    }
    public void playerReachedOnTable(int tableNumber,GameObject customer)
    {
        gameManager.playerReachedOnTable(tableNumber,customer);
    }
    public void playerReachedOnBench(GameObject customer)
    {
        gameManager.playerReachedOnBench(customer);
    }
    public void sendCustomerIfSeatedOnBench()
    {
        // Moves only one customer per call: the first one in array order that is seated on a
        // bench.
        for (int i = 0; i < customer.Length; i++)
        {
            if (customer[i].isSeatedOnBench)
            {
                customer[i].sendCustomerToTableFromBench();
                break;
            }
        }
    }
    public void resetCustomers()
    {
        for (int i = 0; i < customer.Length; i++)
        {
            customer[i].resetCustomer();
        }
    }
    public void sendAvailabeCustomer(List<GameObject> orderList)
    {
        // Gives the order to the first customer who is not in the restaurant. If every slot is
        // already inside, the call does nothing and this order is never served.
        for (int i = 0; i < customer.Length; i++)
        {
            if(!customer[i].isInResturent)
            {
                customer[i].customerArriveAtResturent(orderList);
                break;
            }
        }
    }
    public void customerGoneSendNext()
    {
        gameManager.customerGoneSendNext();
    }
    public void giveRewardToCustomer(int reward)
    {
        gameManager.giveRewardToCustomer(reward);
    }
    public void customerTimeOutAndLeave()
    {
        gameManager.customerTimeOutAndLeave();
    }
    public void setTimeOfCustomer(int timeOfCustomer)
    {
        // Sets the same patience time on every slot; GameManager.startLevel passes the level's
        // value here before any customer is sent.
        for (int i = 0; i < customer.Length; i++)
        {
            customer[i].time = timeOfCustomer;
        }
    }
}
