/*
 * Whenever a collider tagged PlayerRanking stays inside this trigger, and both objects are active,
 * its Facebook image download is started unless the ranking entry is flagged as already loaded.
 */
using UnityEngine;

public class LoadImageRankingTrigger : MonoBehaviour 
{
	void OnTriggerStay(Collider other)
    {
        if (!gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy)
            return;

        if (other.tag == "PlayerRanking")
		{
			PlayerRanking playerRanking = other.GetComponent<PlayerRanking>();
            
			if(playerRanking != null && !playerRanking.isAlreadyLoadImage)
			{
				playerRanking.DownLoadFacebookImage ();
			}
		}
	}
}
