/*
 * Plays splash-screen effects on request: a background fade-in, two characters rotating back to
 * upright, and a logo reveal that picks a language texture and triggers each scale action in turn.
 * Each public Start method works on its own, and callers decide the order.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// <para>Pritevio 애니메이션 관련 메소드를 제어한다. </para>
/// <para>상세 : LoadMainScene.playSplashAnimation - 진입 로비</para>
/// <para>상세 : SplashInitStart - starCharacterAnimation - 맵</para>
/// </summary>
public class SplashAnimationController : MonoBehaviour {

    public UITexture logoTex;

    public GameObject pritevio;

    public GameObject boots;


    public GameObject splashBg;

    // 로딩바
    public UIProgressBar progressFill;
    //로딩바 퍼센테이지 표시 
	public UILabel progressRate;

    public LogoScaleAction[] actionArray;

    public void StartBGAnimation()
    {
				RALNERELSoundPlayer.PlaySoundEff(RALNERELSoundPlayer.SoundName.ON_SOUND_POPUP);
                // Tweens the background's alpha to 1 over 0.5 s.
                TweenAlpha.Begin(splashBg, 0.5f, 1f);
    }

    public void StartCharacterAnimation()
    {
        RALNERELSoundPlayer.PlaySoundEff(RALNERELSoundPlayer.SoundName.ON_SOUND_YEA);

                // Both objects must be assigned, or neither rotates. Each reaches a z rotation of
                // 0 in 0.4 s with cubic ease-out.
                if (pritevio != null && boots != null)
                {
					iTween.RotateTo(boots, iTween.Hash(
                        "z", 0,
                        "time", 0.4,
                        "easetype", iTween.EaseType.easeOutCubic));
					iTween.RotateTo(pritevio, iTween.Hash(
						"z", 0,
						"time", 0.4,
						"easetype", iTween.EaseType.easeOutCubic));
					
				}
    }

    public void StartLogoShowAnimation()
    {
        SetServiceLogo();
        StartCoroutine(LogoCoroutine());
    }

    IEnumerator LogoCoroutine()
    {
        // Actions fire after 0.02 s and then 0.08 s apart, with no wait after the last, so four
        // actions start at 0.02, 0.10, 0.18 and 0.26 s.
        yield return new WaitForSeconds(0.02f);

        for (int i=0; i < actionArray.Length; ++i)
        {
            actionArray[i].ScaleUpAction();

            if (i < actionArray.Length - 1)
            {
                yield return new WaitForSeconds(0.08f);
            }
        }
    }

    void SetServiceLogo()
    {
        string buildType = Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().buildType;
        
        // Only the "kr" build type gets the kr logo; every other value loads the en texture.
        if (buildType == "kr")
       {
            //Resources/OBBEVO_logo_kr 폴더에 텍스쳐 확인        
           logoTex.mainTexture = Resources.Load("OBBEVO_logo_kr") as Texture2D;
       }
       else
       {
           //Resources/OBBEVO_logo_en 폴더에 텍스쳐 확인
		   logoTex.mainTexture = Resources.Load("OBBEVO_logo_en") as Texture2D;
       }
    }
}
