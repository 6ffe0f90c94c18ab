using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.ViewsAndData
{
	using Server = Program.Tests.PlatformFlows.StartUp.Server;

	/// <summary>A profile without a photo shows the default picture shipped in Resources.</summary>
	[Collection("engine")]
	public class ProfilePictureTests : EngineTest
	{
		[Fact]
		public void AProfileWithoutAPhotoShowsTheDefaultPicture()
		{
			using (new Server((path, form) => path == "/slp.user.account.get.info"
				? "{\"res\":\"0\",\"email\":\"kid@mail.test\",\"account_id\":\"acc7\",\"access_token\":\"tok7\",\"pf_list\":[{\"pf_id\":\"p1\",\"name\":\"Mia\",\"birthday\":\"2019-05-02\",\"gender\":\"f\"}]}" : null))
			{
				GameObject page = SignUpProfilesAndShop.ProfileTests.ProfilePage();
				Texture photo = page.transform.Find("Cells/Cell0/Profile/Photo").GetComponent<UITexture>().mainTexture;
				Assert.Equal("profile_img01", photo.name);
			}
		}
	}
}
