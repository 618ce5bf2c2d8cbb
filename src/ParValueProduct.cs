/*
 * Data row of the money click table, pairing price with benefit.
 */
using UnityEngine;


public class ParValueProduct
{
	public ulong price; 
	public ulong benefit; 
	
	public ParValueProduct(ulong price, ulong benefit)
	{
		this.price = price; 
		this.benefit = benefit; 
	}
}
