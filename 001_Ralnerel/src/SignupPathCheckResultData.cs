/*
 * Signup path check reply fields, left null unless res is "0".
 */
using UnityEngine;

public class SignupPathCheckResultData : ApiResultData
{
    public string signup_path;
    public string secession;
}
