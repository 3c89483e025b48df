/*
 * Schedules five local Android notifications, about 2 hours and 2, 7, 14 and 30 days ahead, each
 * moved into a daytime window. A PlayerPrefs flag, read in Awake and saved through IsInited, keeps
 * Start from scheduling them again while the saved flag persists.
 */
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;

public class NotificationObject : MonoBehaviour
{
	public const string NotificationInited = "NIS";

	private bool _isInited;

	public bool IsInited {
		get { return _isInited; }
		// Stores "True" or "False", the strings bool.Parse in Awake reads back.
		set {
			_isInited = value;
			PlayerPrefs.SetString(NotificationInited, _isInited.ToString());
		}
	}

	void Awake() {
	_isInited = bool.Parse(PlayerPrefs.GetString(NotificationInited, "false"));	
	}

	void Start ()
	{
		InitNotifications();
	}

	private void InitNotifications() {
		if (!IsInited) {
			NotificationManager.SendCustom(CreateAndroidNotification(
				ConvertFromDateTime(CorrectTime(DateTime.Now.AddHours(2))))); // 2 hours

			NotificationManager.SendCustom(CreateAndroidNotification(
				ConvertFromDateTime(CorrectTime(DateTime.Now.AddDays(2))))); // 2 days

			NotificationManager.SendCustom(CreateAndroidNotification(
				ConvertFromDateTime(CorrectTime(DateTime.Now.AddDays(7))))); // week

			NotificationManager.SendCustom(CreateAndroidNotification(
				ConvertFromDateTime(CorrectTime(DateTime.Now.AddDays(14))))); // 2 week

			NotificationManager.SendCustom(CreateAndroidNotification(
				ConvertFromDateTime(CorrectTime(DateTime.Now.AddDays(30))))); // month
			// Set only after all five sends.
			IsInited = true;
		}


	}

	private NotificationParams CreateAndroidNotification(TimeSpan timeSpan) {
		return new NotificationParams
		       {
			       Id = 1346134623,
			       Delay = timeSpan,
			       Title = "Try toll the game!",
			       Message = "We wait you",
			       Ticker = "Ticker",
			       Sound = true,
			       Vibrate = true,
			       Light = true,
			       SmallIcon = NotificationIcon.Troll,
			       SmallIconColor = new Color(0, 0.5f, 0),
			       LargeIcon = "app_icon"
		       };
	}

	/// <summary>
	/// Moves times outside 10:00–22:59 to the same minute at 10 o'clock, e.g. 23:30 becomes 10:30
	/// next day and 07:15 becomes 10:15.
	/// </summary>
	private DateTime CorrectTime(DateTime dateTime) {
		if (dateTime.Hour > 22) {
			dateTime = dateTime.AddDays(1).AddHours(-dateTime.Hour + 10);
		}

		if (dateTime.Hour < 10) {
			dateTime = dateTime.AddHours(-dateTime.Hour + 10);
		}

		return dateTime;
	}

	/// <summary>
	/// A second CorrectTime leaves the already corrected hour unchanged; the delay is measured from
	/// a fresh DateTime.Now.
	/// </summary>
	private TimeSpan ConvertFromDateTime(DateTime dateTime) {
		return CorrectTime(dateTime).Subtract(DateTime.Now);
	}
}
