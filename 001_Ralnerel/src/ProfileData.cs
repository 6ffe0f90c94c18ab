/*
 * Holds one profile as received from the server, with helpers that split the birthday, turn the
 * limit in minutes into a localized label, copy fields from another instance and find a texture
 * for the profile.
 */
using UnityEngine;
using System;

public class ProfileData
{
    public ProfileBirthData profileBirth {get; set; }
	public string pf_id { get; set; }
	public string name { get; set; }
	public string birthday { get; set; }
	public string gender { get; set; }
	public string img_url { get; set; }
	public string img_th_url { get; set; }
	public string hidden { get; set; }
	public string limit_time { get; set; }

    public void TransformBirth()
    {
        if(profileBirth == null)
            profileBirth = new ProfileBirthData();

        string tempBirthday = birthday;
        char[] separator = new char[1] { '-' };
        // Expects at least three '-'-separated parts, for example "2015-03-07" gives year "2015",
        // month "03" and day "07"; fewer parts make the index reads below throw.
        string[] subBirthday = tempBirthday.Split(separator);
        
		PDebug.Log(birthday);
		PDebug.Log(profileBirth.year);

        profileBirth.year = subBirthday[0];
        profileBirth.month = subBirthday[1];
        profileBirth.day = subBirthday[2];
	}

	public string TransformLimitTime()
	{
		if(limit_time == null)
		{
		    Debug.Log (" limit_time  null");
			return PritevioPlatform.GetLocalizeManager().ReturnId("Maxtime_noset");
		}
		
        // Only the listed minute values have labels; "0", null and any unlisted value such as "45"
        // all map to the no-limit text.
        switch(limit_time)
		{
		case "0":
			return PritevioPlatform.GetLocalizeManager().ReturnId("Maxtime_noset");
		case "30":
			return PritevioPlatform.GetLocalizeManager().ReturnId("Maxtime_30min");
		case "60":
			return PritevioPlatform.GetLocalizeManager().ReturnId("Maxtime_1hr");
		case "90" :
			return PritevioPlatform.GetLocalizeManager().ReturnId("Maxtime_1hr30min");
		case "120":
			return PritevioPlatform.GetLocalizeManager().ReturnId("Maxtime_2hr");
		case "150":
			return PritevioPlatform.GetLocalizeManager().ReturnId("Maxtime_2hr30min");
		case "180" :
			return PritevioPlatform.GetLocalizeManager().ReturnId("Maxtime_3hr");
		default:
			return PritevioPlatform.GetLocalizeManager().ReturnId("Maxtime_noset");
		}
	}

    public void UpdateData(ProfileData data)
    {
        // pf_id and profileBirth are not copied, so the target keeps its identity and its last
        // split birthday.
        name = data.name;
        birthday = data.birthday;
        gender = data.gender;
        img_url = data.img_url;
        img_th_url = data.img_th_url;
        hidden = data.hidden;
        limit_time = data.limit_time;
    }

	public Texture GetProfileImage()
	{
		// The pool is tried under the profile id first, then under the image URL, and the default
		// texture for the profile id is the fallback.
		Texture tex = Ralnerel.Util.ImageObjectPool.Get(pf_id);

		if(tex == null)
		{
			tex = Ralnerel.Util.ImageObjectPool.Get(this.img_url);
		}

		if(tex == null)
		{
			tex = Pritevio.Obbevo.Resource.GetProfileDefaultTex(this.pf_id);
		}

		return tex;
	}
}
