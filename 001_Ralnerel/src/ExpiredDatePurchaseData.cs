/*
 * Pairs a product ID with an integer expiry value and is copied by value.
 */
using UnityEngine;


public struct ExpiredDatePurchaseData
{
	public string keyProductId;
	public int ExpiredDate;
}
