/// <summary>
/// Base result holding the server res code; Success is true only when res is exactly "0".
/// </summary>
public class ApiResultData
{
    public string res { get; set; }

    public bool Success()
    {
        if (res == "0")
            return true;
        
        return false;
    }
}
