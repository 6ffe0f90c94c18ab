/*
 * Fills one notice row from a NoticeData made of strings. RefreshView hides the whole row for an
 * empty or "0" ID. Otherwise it picks the system or profile image from the image type, fills in
 * the name and text, and shows the time only when one is present. It then sets the two heart
 * sprites from the heart point and heart type.
 */
using UnityEngine;

/// <summary>
/// Every field is a string, including the numeric image type, heart type and heart point, which
/// RefreshView parses or tests for emptiness.
/// </summary>
public class NoticeData
{
    public string    strID;
    public string    strImgType;
    public string    strHeartType;
    public string    strName;
    public string    strText;
    public string    strTime;
    public string    strHeartPoint;
    public string    strLink;
}

public class NoticeItem : MonoBehaviour
{
    enum eProfileType
    {
        None,
        Use
    }
    
    enum eHeartType
    {
        None,
        Heart,
        Obtain
    }


    public GameObject objNoticeItem;

    public GameObject objProfileImage;   

    public GameObject objUserProfileImg;
    
    public GameObject objSystemImg;

    public GameObject objHeartSprite;

    public GameObject objObtainedHeartSprite;

    public UILabel labelUserName;

    public UILabel labelNoticeName;
        
    public UILabel labelTime;

    public UILabel labelHeartPoint;

    public NoticeData noticeData = new NoticeData();

    public void RefreshView(NoticeData nData)
    {
        noticeData = nData;

        if (noticeData.strID.Length <= 0 || noticeData.strID == "0" )
        {
            objNoticeItem.SetActive(false);
        }
        else
        {
            objNoticeItem.SetActive(true);

            // int.Parse throws on an empty or non-numeric image type, so a shown row needs a
            // number here.
            int iImageType = int.Parse(noticeData.strImgType);
            
            // Type 0 shows the system image; any other value shows the profile image. The user
            // profile image stays hidden in both cases.
            switch( iImageType)
            {
                case 0:
                {
                    objUserProfileImg.SetActive(false);
                    objProfileImage.SetActive(false);
                    objSystemImg.SetActive(true);
                    break;
                }        
                default:
                {
                    objSystemImg.SetActive(false);
                    objProfileImage.SetActive(true);                    
                    objUserProfileImg.SetActive(false);
                    break;
                }
            }
            labelUserName.text = noticeData.strName;
            labelNoticeName.text = noticeData.strText;

            if (noticeData.strTime.Length <= 0)
            {
                labelTime.gameObject.SetActive(false);
            }
            else
            {
                labelTime.gameObject.SetActive(true);
                labelTime.text = noticeData.strTime;
            }

            // An empty heart point hides both sprites without reading the heart type.
            if(noticeData.strHeartPoint.Length <= 0)
            {
                objHeartSprite.SetActive(false);
                objObtainedHeartSprite.SetActive(false);
            }
            else
            {
                int iHeartType = int.Parse(noticeData.strHeartType);
                // Type 0 hides both sprites, 1 shows both along with the point label, and any
                // other value, such as 2, shows only the obtained sprite.
                switch (iHeartType)
                {
                    case 0:
                    {
                        objHeartSprite.SetActive(false);
                        objObtainedHeartSprite.SetActive(false);
                        break;
                    }
                    case 1:
                    {
                        objHeartSprite.SetActive(true);
                        objObtainedHeartSprite.SetActive(true);
                        labelHeartPoint.text = noticeData.strHeartPoint;
                        break;
                    }
                    default:
                    {
                        objHeartSprite.SetActive(false);
                        objObtainedHeartSprite.SetActive(true);
                        break;
                    }
                }
            }
        }
    }

    void Start()
    {
        
    }
    

}
