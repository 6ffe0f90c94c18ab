/*
 * Shows either a play button or a heart button with a point cost for one episode, depending on
 * whether the platform grants permission for that episode. The down button is hidden at start and
 * is never shown again by this code.
 */
using UnityEngine;

/// <summary>
/// 에피소드 아이콘의 세팅을 담당
/// 플레이타임이 없을경우 튀어나옴을 처리
/// </summary>
public class EpisodePlayIcon : MonoBehaviour 
{
    string episodeID = string.Empty;
    public GameObject playButton;
    public GameObject downButton;
    public GameObject heartButton;
    public UILabel labelHeartPoint;

	// Use this for initialization
	void Start () 
    {
        downButton.SetActive(false);
	}

    public void SetButtonIcon(string epID)
    {
        episodeID = epID;

        // The permission result alone picks which of the two buttons is visible; only the locked
        // case fills the label with the single-episode point cost.
        bool isPlayTimeObtint = PritevioPlatform.PermissionManager.PermissionController.IsEpisodePermission(episodeID);

        if (isPlayTimeObtint == true)
        {
            playButton.SetActive(true);
            heartButton.SetActive(false);
        }
        else
        {
            playButton.SetActive(false);
            heartButton.SetActive(true);

            labelHeartPoint.text = PritevioPlatform.GetTableData().GetProductDataController().GetSingleEpisodePointCost().ToString();
        }
    }
}
