/*
 * Named server res codes for a not-logged-in state and a wrong password, compared with res as
 * strings.
 */
using UnityEngine;

public class ServerErrorCode
{
    public const string ERROR_NOT_LOGIN_STATUS = "-200100";
    public const string ERROR_WRONG_PASSWORD = "-200010";
}
