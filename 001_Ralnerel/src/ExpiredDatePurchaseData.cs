/*
 * Pairs a product ID with an integer expiry value and is copied by value.
 */
using UnityEngine;

using MiniJSON;

public struct ExpiredDatePurchaseData
{
	public string keyProductId;
	public int ExpiredDate;
}
