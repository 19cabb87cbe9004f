using UnityEngine;

/// <summary>
/// Holds the waiting benches and seats a customer on the first free one.
/// </summary>
public class BenchManager : MonoBehaviour {

	public Bench[] bench;

	public bool isAnyBenchFree()
	{
		for (int i = 0; i < bench.Length; i++) 
		{
			if(bench[i].isFree)
			{
				return true;
			}
		}
		return false;
	}

	public void playerReachedOnBench(GameObject customer)
	{
		for (int i = 0; i < bench.Length; i++) 
		{
			if(bench[i].isFree)
			{
				bench[i].sitCustomer (customer);
				return;
			}
		}
	}
}
