/*
 * Holds a birth date split into year, month and day strings.
 */
using UnityEngine;

public class ProfileBirthData
{
	public string year { get; set; }
	public string month { get; set; }
	public string day { get; set; }
}
