/*
 * Limited-time purchase offer with a live countdown. The offer window's end, in seconds, is kept
 * in MyGameManager.offerTime: 0 means it was never started, and OnEnable starts a new window when
 * the value is 0 or already past. A balance update while the panel is enabled stores the current
 * time as offerTime and hides the panel. That makes the stored window count as expired, so the
 * next OnEnable starts a fresh one. Update turns the remaining time into an H:M:S label.
 */
using UnityEngine.UI;
using UnityEngine;
 using MSystem.Utility;
using System;

/// <summary> Показывается перед первым открытием магазина </summary>
public class PanelOfferBuy : MonoBehaviour
{
	public static string OFFER_ITEM_NAME = "offer1";
	private const long OFFER_LENGTH = 259200; // 72 часа в секундах

    public Text textTime;
    public Text textCost;


    DateTime dateEnd;

    void OnDisable()
    {
        Events.instance.RemoveListener<EventUpdateBalance>(UpdateBalanceListener);
    }

    void UpdateBalanceListener(EventUpdateBalance arg)
    {

        // Storing "now" marks the current window as over, since OnEnable restarts any window whose
        // end is not in the future.
        MyGameManager.offerTime = MyUtils.getTimeSec();
        Hide();
    }

    void OnEnable()
    {
        string cost = MyIAP.instance.GetLocalizedPriceString(OFFER_ITEM_NAME);
		if (cost == string.Empty) {
			Hide ();
		}

        long timeNow = MyUtils.getTimeSec();
        long timeEnd = MyGameManager.offerTime;
        if (timeEnd == 0 || timeNow >= timeEnd)
        {
            // Example: with offerTime 0 at time T, the end becomes T + OFFER_LENGTH and is saved
            // for later openings.
            MyGameManager.offerTime = timeEnd = timeNow + OFFER_LENGTH;
        }

        textCost.text = cost;
        // The remaining seconds are moved onto the local clock so that Update can count down with
        // DateTime alone.
        dateEnd = DateTime.Now.AddSeconds(timeEnd - timeNow);

		Events.instance.AddListener<EventUpdateBalance>(UpdateBalanceListener);
    }

    void Update()
    {
        TimeSpan time = dateEnd - DateTime.Now;
        // Hours come from TotalHours, so a full window shows "72:0:0"; minutes and seconds are not
        // zero-padded.
        textTime.text = string.Format("{0}:{1}:{2}", (int)time.TotalHours, time.Minutes, time.Seconds);
        // Only the seconds part of the span is checked; when it is negative, a new window of
        // OFFER_LENGTH is started from now and saved.
        if (time.Seconds < 0)
        {
            long timeEnd;
            long timeNow = MyUtils.getTimeSec();
            MyGameManager.offerTime = timeEnd = timeNow + OFFER_LENGTH;
            dateEnd = DateTime.Now.AddSeconds(timeEnd - timeNow);
        }
    }

    public void BtnBuy()
    {
		MyIAP.instance.Buy(OFFER_ITEM_NAME);
    }

    public virtual void Hide(){ gameObject.SetActive(false); }
    public virtual void Show(){ gameObject.SetActive(true); }

    public virtual void FirstShow()
    {
        // Only shown when no offer window has been started yet.
        if(MyGameManager.offerTime==0)
            Show();
    }
}
