/*
 * Shows a rewarded video ad when the player presses the video button, at most once an hour, and
 * pays a game bonus after a completed view. Start checks the saved time of the last view, loads an
 * ad with its event handlers, then wires the button. A view saves the current time, which restarts
 * the countdown that drives TimerText and isTimeComplet. The rewarded and closed events work as a
 * pair: the first sets isRewarded, and the second pays the bonus on the main thread if it is set,
 * then loads the next ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using AssemblyCSharp;

public class AddMobScript : BaseScene
{
    public Button video;
    public Text TimerText;

    /// <summary>
    /// Set by the rewarded event and read when the ad closes; cleared before each show so a reward
    /// from an earlier view is not paid again.
    /// </summary>
    private bool isRewarded = false;

    private bool isTimeComplet = false;

    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// The running countdown, kept so CheckAddTime can stop it before starting another.
    /// </summary>
    private Coroutine timerRoutine;



    #region UNITY MONOBEHAVIOR METHODS

    void Start()
    {
        Debug.Log("start unity demo-------------");
        CheckAddTime();
        // AddVideoReward sets rewardBasedVideo, which the button listener and OnDestroy
        // dereference, so it runs before initAdmob.
        AddVideoReward();
        initAdmob();
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Debug.Log(KeyCode.Escape + "-----------------");
        }
    }

    #endregion

    /// <summary>
    /// The ad outlives the scene and a lobby loaded again attaches its own handlers, so this one's go;
    /// else each reward would be paid once for every lobby loaded so far.
    /// </summary>
    void OnDestroy()
    {
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
    }

    void AddVideoReward()
    {
        #region AddVideoReward
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

        // Null only on this instance's first call, so handlers are attached once per lobby while
        // later calls only request a new ad.
        bool handlersAttached = rewardBasedVideo != null;
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adUnitId);

        if (handlersAttached)
            return;

        // Called when an ad request has successfully loaded.  
        rewardBasedVideo.OnAdLoaded += new EventHandler<EventArgs>(HandleRewardBasedVideoLoaded);

        // Called when an ad request failed to load.  
        rewardBasedVideo.OnAdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(HandleRewardBasedVideoFailedToLoad);

        // Called when an ad is shown.  
        rewardBasedVideo.OnAdOpening += new EventHandler<EventArgs>(HandleRewardBasedVideoOpened);

        // Called when the ad starts to play.  
        rewardBasedVideo.OnAdStarted += new EventHandler<EventArgs>(HandleRewardBasedVideoStarted);

        // Called when the user should be rewarded for watching a video.  
        rewardBasedVideo.OnAdRewarded += new EventHandler<Reward>(HandleRewardBasedVideoRewarded);
        // Called when the ad is closed.  
        rewardBasedVideo.OnAdClosed += new EventHandler<EventArgs>(HandleRewardBasedVideoClosed);

        // Called when the ad click caused the user to leave the application.  
        rewardBasedVideo.OnAdLeavingApplication += new EventHandler<EventArgs>(HandleRewardBasedVideoLeftApplication);
        #endregion
    }

    void initAdmob()
    {
        video.onClick.AddListener(() =>
        {
            if (rewardBasedVideo.IsLoaded())
            {
                if (isTimeComplet)
                {
                    // The saved time starts a new hour of cooldown, which CheckAddTime turns into
                    // a running countdown.
                    isRewarded = false;
                    rewardBasedVideo.Show();
                    Debug.Log("Video Loded");
                    AssemblyCSharp.PlayerConfig.SaveVideoAddTime(DateTime.Now.ToString());
                    CheckAddTime();

                }
                else
                {
                    // Loaded but still in cooldown, or not loaded at all (below): no ad is shown
                    // and a new load is requested.
                    isRewarded = false;
                    Debug.Log("Video not Loded");
                    AddVideoReward();
                }
            }
            else
            {
                isRewarded = false;
                Debug.Log("Video not Loded");
                AddVideoReward();
            }
        });
    }

    /// <summary>
    /// Queued from the close handler; pays the bonus, then re-reads the saved time so the button
    /// text and flag match the cooldown.
    /// </summary>
    public IEnumerator ThisWillBeExecutedOnTheMainThread()
    {
        AssemblyCSharp.GameController.Instance.GetVideoBonus();
        CheckAddTime();
        Debug.Log("This is executed from the main thread");
        yield return null;
    }

    #region AddVideoReward
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("is leaving the application");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        if (isRewarded)
        {
            // Queued so that GameController and TimerText are touched from Unity's main thread,
            // not from inside the ad callback.
            UnityMainThreadDispatcher.Instance().Enqueue(ThisWillBeExecutedOnTheMainThread());

            Debug.Log("Reward Get Buy User");
        }
        else
            Debug.Log("Video Is Closed Buy User");

        // Each close requests the next ad, rewarded or not.
        AddVideoReward();
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        Debug.Log("has started playing");
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        Debug.Log("is Open");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("has failed to load" + args.Message.ToString());
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debug.Log("has been received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        isRewarded = true;
        string type = args.Type;
        double amount = args.Amount;
        print("User rewarded with: " + amount.ToString() + " " + type);

        Debug.Log("User rewarded with: " + amount.ToString() + " " + type);

    }
    #endregion

    #region CheckAddTime
    private void CheckAddTime()
    {
        // An empty saved time falls back to now, and the check below then treats it as no
        // cooldown. Both sides use the current culture's date format.
        DateTime lastPlayTime = Convert.ToDateTime(string.IsNullOrEmpty(PlayerConfig.GetVideoAddTime()) ? DateTime.Now.ToString() : PlayerConfig.GetVideoAddTime());
        // Example: a view saved at 10:00 and checked at 10:20 gives an end of 11:00, so the else
        // branch counts down from 00:40:00.
        if (string.IsNullOrEmpty(PlayerConfig.GetVideoAddTime()) || DateTime.Now > lastPlayTime.AddHours(1))
        {
            TimerText.text = "Play";
            Debug.Log("Video TimerPriftime " + PlayerConfig.GetVideoAddTime().ToString());
            isTimeComplet = true;
        }
        else
        {
            Debug.Log("Video Timernow " + DateTime.Now.ToString());
            Debug.Log("Video Timerend " + lastPlayTime.AddHours(1).ToString());
            // Each view calls CheckAddTime again, so the old countdown stops first and only one
            // writes TimerText.
            if (timerRoutine != null)
                StopCoroutine(timerRoutine);
            timerRoutine = StartCoroutine(TimeDemo(DateTime.Now, lastPlayTime.AddHours(1)));
        }
    }

    /// <summary>
    /// Never exits on its own; once Now passes end it keeps setting Play and isTimeComplet every
    /// frame until it is stopped or the object is destroyed.
    /// </summary>
    public IEnumerator TimeDemo(DateTime Now, DateTime end)
    {
        TimeSpan span = TimeSpan.Zero;
        while (true)
        {

            TimeSpan ts = end - Now;
            string timeText =
              string.Format("{0:D2}:{1:D2}:{2:D2}",
              ts.Hours,
              ts.Minutes,
              ts.Seconds);

            if (Now < end)
            {
                isTimeComplet = false;
                TimerText.text = timeText;
            }
            else
            {
                isTimeComplet = true;
                TimerText.text = "Play";
            }


            yield return null;
            // Now moves by each frame's deltaTime rather than re-reading the clock.
            double elapsed = Time.deltaTime;

            span = TimeSpan.FromSeconds(elapsed);

            Now = Now.Add(span);
        }
    }
    #endregion
}
