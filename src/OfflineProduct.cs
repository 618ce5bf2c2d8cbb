/*
 * Data row of the magic ball table: price, benefit and hour value.
 */
using UnityEngine;


public class OfflineProduct
{
	public ulong price; 
	public ulong benefit; 
	public float hour; 

	public OfflineProduct(ulong price, ulong benefit, float hour)
	{
		this.price = price; 
		this.benefit = benefit; 
		this.hour = hour; 
	}

}
