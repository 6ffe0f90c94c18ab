/*
 * Plain holder for a request's type, URL, retry flag, timeout and retry limit.
 */
using UnityEngine;

public class ApiOptionData
{
    public string type;
    public string url;

    public bool retry;
    public float time_out;
    public int retry_max_count;

    public ApiOptionData()
    {
    }
}
