 /// <summary>
 /// Groups analytics event names, parameter keys and login type labels as string constants in
 /// nested structs, which hold no data and are never instantiated. Each string equals its
 /// constant's name; for example, LOGINTYPE.MEMBER is "MEMBER".
 /// </summary>
 public struct FBLOGTYPE
{	
	public const string ActivatedApp 		 = "ActivatedApp";
	public const string CompletedRegistration = "CompletedRegistration";
	public const string SpentCredits 		 = "SpentCredits";
	public const string Purchased 			 = "Purchased";

	public const string ViewedContent 		 = "ViewedContent";

    public struct PARAMETER
    {
        public const string RegistrationMethod = "RegistrationMethod";
        public const string ContentID = "ContentID";

    }
    public struct LOGINTYPE
    {
        public const string FB = "FB";
        public const string GOOGLE = "GOOGLE";
        public const string MEMBER = "MEMBER";
    }

}
