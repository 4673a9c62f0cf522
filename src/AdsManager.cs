/*
 * Shows Unity Ads videos from the "rewardedVideo" placement and reports each outcome. A finished
 * view raises OnAdFinishedOk, resets a saved counter and, for some ad types, increases a per-day
 * view counter. A skip or a failure shows a toast and raises OnAdKo. Both show methods log the
 * view to analytics before showing and send the result to HandleShowResult, which reads adType as
 * it stands when the ad ends.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Read by the analytics call and by HandleShowResult to choose which daily counter to
    /// increase.
    /// </summary>
    public AdType adType;
    private AnimatorUIManager animatorUiManager;
    /// <summary>
    /// Set only by the two show methods: false for the not-rewarded path and true for the rewarded
    /// one.
    /// </summary>
    public bool esRewarded;
    
    
    private void Start()
    {
        animatorUiManager = FindObjectOfType<AnimatorUIManager>();
    }

    private void Update()
    {
    }
    
    
    /// <summary>
    /// Raised only on ShowResult.Finished; OnAdKo covers both Skipped and Failed.
    /// </summary>
    public event Action OnAdFinishedOk;
    public event Action OnAdKo;
    
    public bool ShowNotRewarededAd()
    {
        esRewarded = false;
        var ret = false;
        // When the placement isn't ready, this returns false and shows nothing; unlike
        // ShowRewardedAd, it shows no toast either.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            adType = AdType.notRewared;
            AnalitycsController.AnuncioVisto(adType);
            ret = true;
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        return ret;
    }

    /// <summary>
    /// adType isn't assigned here, so the value it already holds is the one reported and later used
    /// to pick the counter.
    /// </summary>
    public bool ShowRewardedAd()
    {
        esRewarded = true;
        var ret = false;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            AnalitycsController.AnuncioVisto(adType);
            ret = true;
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            var texto = "Ad is not ready, This can be caused because it is loading, there are no ads currently available, or you reached the limit ads per hour, please try again later";
            // The toast is skipped when Start found no AnimatorUIManager.
            if (animatorUiManager != null)
            {
                animatorUiManager.MostrarToast(texto);
            }
        }
        return ret;
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                OnAdFinishedOk?.Invoke();
                EncryptedPlayerPrefs.SetInt("VecesNotRewareded",0);
                EncryptedPlayerPrefs.Save();
                // The date string is part of the key, so each calendar day starts a new counter at
                // 0 and the keys of earlier days are left unchanged.
                var date = DateTime.Now.ToString("dd/MM/yy");
                switch (adType)
                {
                    case AdType.skipMission:
                        break;
                    case AdType.revive:
                        break;
                    case AdType.extraSkill:
                        // With two views already stored under today's key, this reads 2 and saves
                        // 3.
                        var vecesHoy = EncryptedPlayerPrefs.GetInt("CartasVistosHoy" + date, 0);
                        vecesHoy ++;
                        EncryptedPlayerPrefs.SetInt("CartasVistosHoy" + date, vecesHoy);
                        EncryptedPlayerPrefs.Save();
                        break;
                    case AdType.extraTalent:
                        var vecesTalentHoy = EncryptedPlayerPrefs.GetInt("PerksVistosHoy" + date, 0);
                        vecesTalentHoy ++;
                        EncryptedPlayerPrefs.SetInt("PerksVistosHoy" + date, vecesTalentHoy);
                        EncryptedPlayerPrefs.Save();
                        break;
                    case AdType.extraMoney:
                        break;
                    case AdType.notRewared:
                        break;
                }
                break;
            case ShowResult.Skipped:
                if (animatorUiManager != null)
                {
                    animatorUiManager.MostrarToast("You Skipped the ad");
                }
                OnAdKo?.Invoke();
                break;
            case ShowResult.Failed:
                if (animatorUiManager != null)
                {
                    animatorUiManager.MostrarToast("The ad failed to be shown, please try again later");
                }
                OnAdKo?.Invoke();
                break;
        }
    }

    public enum AdType
    {
        skipMission,
        extraTalent,
        extraSkill,
        extraMoney,
        revive,
        notRewared
    }
}
