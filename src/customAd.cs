/*
 * Button handlers for the custom ad: one hides the ad object, the other opens the URL that
 * ShowAdvertisement last stored.
 */
using UnityEngine;

public class customAd : MonoBehaviour
{
    public GameObject ad;

    public void closbtnController()
    {
        ad.SetActive(false);

    }
    public void playBtnHandler()
    {
        Application.OpenURL(GameManager.url);
    }


}
