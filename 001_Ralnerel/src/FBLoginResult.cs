/*
 * Holds the result of a login: a success flag, a user ID and an email.
 */
using UnityEngine;

public struct FBLoginResult 
{
	//Login을 하고나서 정보

	public bool success;
	public string uid;
	public string email;

}
