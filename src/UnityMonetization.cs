/*
 * Initializes Unity Monetization on start; ShowAd polls every quarter second until the placement
 * is ready, then shows it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Monetization;

public class UnityMonetization : MonoBehaviour
{
    string gameId = "YOUR_GAME_ID";
    public string placementId = "video";
    public bool testMode = true;

    void Start()
    {
        Monetization.Initialize(gameId, testMode);
    }

    public void ShowAd()
    {
        StartCoroutine(ShowAdWhenReady());
    }

    IEnumerator ShowAdWhenReady()
    {
        while (!Monetization.IsReady(placementId))
        {
            yield return new WaitForSeconds(0.25f);
        }

        // The as cast yields null for other content types, and then nothing is shown.
        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;

        if (ad != null)
        {
            ad.Show();
        }
    }
}
