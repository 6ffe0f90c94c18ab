/// <summary>
/// Profile image upload result: the profile id and both image addresses from the reply.
/// </summary>
public class ProfileImgUploadResultData : ApiResultData
{
    public string pfId { get; set; }
    public string imgUrl { get; set; }
    public string imgThUrl { get; set; }
}
