using UnityEngine;


/// <summary>
/// One business of the shop in GlobalData.autoProduct, priced for a level by getAutoProduct.
/// </summary>
public class AutoProduct
{
	public string name; 
	public ulong price; 
	public ulong benefit; 

	public AutoProduct(string name, ulong price, ulong benefit)
	{
		this.name = name; 
		this.price = price; 
		this.benefit = benefit; 
	}
}
