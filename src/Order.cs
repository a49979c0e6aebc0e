/*
 * Serializable order record holding identifiers, a signature, an error message and its Product.
 */
using System;

[Serializable]
public class Order
{
	public string requestId;

	public string orderId;

	public string userId;

	public string sign;

	public string errmsg;

	public Product product;
}
