/*
 * Serializable product description, with the price held as a string.
 */
using System;

[Serializable]
public class Product
{
	public string productId;

	public string productName;

	public string productPrice;

	public string productDesc;
}
