/*
 * Forwards game analytics events to the AppsFlyer SDK as named rich events with string parameters.
 * The constructor stores the AppsFlyer settings, the analytics settings and the static game model.
 * Initialize then registers the key, app id and callbacks. SendEvent checks the enable flag, finds
 * the concrete event type by trying known types in a fixed order, and hands the event to one
 * private method that builds a parameter dictionary and calls trackRichEvent. Every path that
 * returns gives true, so callers never see a failed send, and unrecognised events are dropped
 * without a trace.
 */
using System.Collections.Generic;
using Zaltanix.Core.Game.Utils.ExtensionMethods;
using UnityEngine;

namespace Zaltanix.Core.Analytics
{
	public class AppsFlyerAnalyticsProvider : IAnalyticsProvider
	{
		/// <summary>
		/// Nothing is checked here; a null settings object only shows up later, when SetupAndroid
		/// or SendEvent dereferences it.
		/// </summary>
		public AppsFlyerAnalyticsProvider (
			Zaltanix.Analytics.Settings.AppsFlyerSettings appsFlyerSettings
			, AnalyticsSettings analyticsSettings
			, zaltanix.corebase.IGameStaticModel gameStaticModel
		)
		{
			AppsFlyerSettings = appsFlyerSettings;
			AnalyticsSettings = analyticsSettings;
			GameStaticModel = gameStaticModel;
		}

		protected Zaltanix.Analytics.Settings.AppsFlyerSettings AppsFlyerSettings { get; private set; }
		protected AnalyticsSettings AnalyticsSettings { get; private set; }
		protected zaltanix.corebase.IGameStaticModel GameStaticModel { get; private set; }

		/// <summary>
		/// Runs only the Android setup; because SetupAndroid is marked Conditional, the call is
		/// removed unless UNITY_ANDROID is defined, and Initialize then does nothing.
		/// </summary>
		public void Initialize ()
		{
			SetupAndroid();
		}

		[System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
		private void SetupDebug ()
		{
			Debug.Log("#AppsFlyer# Enabling debug for AppsFlyer.");
			AppsFlyer.setIsDebug(true);
		}

		/// <summary>
		/// Sets the developer key and the Android app id first, then calls init with the same key
		/// and the callback object name. It then registers the in-app validation listener so
		/// billing results reach the named success and failure callbacks on that object.
		/// </summary>
		[System.Diagnostics.Conditional("UNITY_ANDROID")]
		private void SetupAndroid ()
		{
			Debug.Log("#AppsFlyer# Initializing for Android.");
			SetDeveloperKey(AppsFlyerSettings.AppKey);
			SetAppId(AppsFlyerSettings.AndroidId);

			AppsFlyer.init(AppsFlyerSettings.AppKey, TRACKER_CALLBACKS_ID);
			AppsFlyer.createValidateInAppListener(TRACKER_CALLBACKS_ID, "onInAppBillingSuccess", "onInAppBillingFailure");
			Debug.Log("#AppsFlyer# Initialization done.");
		}

		[System.Diagnostics.Conditional("UNITY_IOS")]
		private void SetupiOS ()
		{
			Debug.Log("#AppsFlyer# Initializing for iOS.");
			SetDeveloperKey(AppsFlyerSettings.AppKey);
			SetAppId(AppsFlyerSettings.AppleId);

			AppsFlyer.getConversionData();
			AppsFlyer.trackAppLaunch();
			Debug.Log("#AppsFlyer# Initialization done.");
		}

		private void SetDeveloperKey (string key)
		{
			Debug.Log("#AppsFlyer# Setting dev key.");
			AppsFlyer.setAppsFlyerKey(key);
		}

		private void SetAppId (string id)
		{
			Debug.Log("#AppsFlyer# Setting app id as " + id);
			AppsFlyer.setAppID(id);
		}

		/// <summary>
		/// Passes the game's user id to AppsFlyer as the customer user ID, logging it first.
		/// </summary>
		public void SetUserId (string userId)
		{
			Debug.Log("#AppsFlyer# Setting user ID as " + userId);
			AppsFlyer.setCustomerUserID(userId);
		}

		/// <summary>
		/// Passes the currency code straight to the SDK, logging it first.
		/// </summary>
		public void SetCurrencyCode (string currencyCode)
		{
			Debug.Log("#AppsFlyer# Setting currency code as " + currencyCode);
			AppsFlyer.setCurrencyCode(currencyCode);
		}

		/// <summary>
		/// Empty: this provider does nothing on pause.
		/// </summary>
		public void Pause ()
		{
		}

		/// <summary>
		/// Empty: this provider does nothing on resume.
		/// </summary>
		public void Resume ()
		{
		}

		/// <summary>
		/// When analytics are disabled this returns true, so a disabled build looks like a
		/// successful send. Otherwise the event is cast with 'as' to each known type, and the first
		/// non-null match in the order below wins. Any other IEvent falls through to the final
		/// return true with nothing sent; ErrorEvent and VideoAdEvent take this path.
		/// </summary>
		public bool SendEvent (IEvent analyticsEvent)
		{
			if (!AnalyticsSettings.areAnalyticsEnabled)
			{
				return true;
			}

			BusinessEvent businessEvent = analyticsEvent as BusinessEvent;
			DesignEvent designEvent = analyticsEvent as DesignEvent;
			ResourceEvent resourceEvent = analyticsEvent as ResourceEvent;
			LevelAchievedEvent levelAchievedEvent = analyticsEvent as LevelAchievedEvent;
			CompleteRegistrationEvent completeRegistrationEvent = analyticsEvent as CompleteRegistrationEvent;
			TutorialCompletionEvent tutorialCompletionEvent = analyticsEvent as TutorialCompletionEvent;
			CheckoutInitiatedEvent checkoutInitiatedEvent = analyticsEvent as CheckoutInitiatedEvent;
			RateEvent rateEvent = analyticsEvent as RateEvent;
			AchievementUnlockedEvent achievementUnlockedEvent = analyticsEvent as AchievementUnlockedEvent;
			SocialShareEvent socialShareEvent = analyticsEvent as SocialShareEvent;
			SocialInviteEvent socialInviteEvent = analyticsEvent as SocialInviteEvent;
			LoginEvent loginEvent = analyticsEvent as LoginEvent;
			OpenedFromPushNotificationEvent openedFromPushNotificationEvent = analyticsEvent as OpenedFromPushNotificationEvent;
			
			if (businessEvent != null)
			{
				return SendBusinessEvent(businessEvent);
			}

			if (designEvent != null)
			{
				return SendDesignEvent(designEvent);
			}

			if (resourceEvent != null)
			{
				return SendResourceEvent(resourceEvent);
			}

			if (levelAchievedEvent != null)
			{
				return SendLevelAchievedEvent(levelAchievedEvent);
			}

			if (completeRegistrationEvent != null)
			{
				return SendCompleteRegistrationEvent(completeRegistrationEvent);
			}

			if (tutorialCompletionEvent != null)
			{
				return SendTutorialCompletionEvent(tutorialCompletionEvent);
			}

			if (checkoutInitiatedEvent != null)
			{
				return SendCheckoutInitiatedEvent(checkoutInitiatedEvent);
			}
			
			if (rateEvent != null)
			{
				return SendRateEvent(rateEvent);
			}

			if (achievementUnlockedEvent != null)
			{
				return SendAchievementUnlockedEvent(achievementUnlockedEvent);
			}

			if (socialShareEvent != null)
			{
				return SendSocialShareEvent(socialShareEvent);
			}

			if (socialInviteEvent != null)
			{
				return SendSocialInviteEvent(socialInviteEvent);
			}

			if (loginEvent != null)
			{
				return SendLoginEvent(loginEvent);
			}

			if (openedFromPushNotificationEvent != null)
			{
				return SendOpenedFromPushNotificationEvent(openedFromPushNotificationEvent);
			}
			
			return true;
		}

		/// <summary>
		/// Maps a purchase to af_purchase with quantity fixed at "1". Revenue is formatted with the
		/// invariant culture, so 4.99f becomes "4.99" even where the device locale uses a decimal
		/// comma. PriceString, Screen, Receipt and Signature are not sent.
		/// </summary>
		private bool SendBusinessEvent (BusinessEvent businessEvent)
		{
			string eventName = "af_purchase";
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("af_content_type", businessEvent.ItemType);
			parameters.Add("af_content_id", businessEvent.ItemId);
			parameters.Add("af_currency", businessEvent.Currency);
			parameters.Add("af_quantity", "1");
			parameters.Add("af_revenue", businessEvent.Price.ToString(System.Globalization.CultureInfo.InvariantCulture));
            
			AppsFlyer.trackRichEvent(eventName, parameters);
			
			return true;
		}

		/// <summary>
		/// Converts the name with the ToDashSeparated extension. Parameters is cast with 'as', so a
		/// null dictionary, or one that is not a Dictionary&lt;string, string&gt;, reaches
		/// trackRichEvent as null. Categories and Value are ignored.
		/// </summary>
		private bool SendDesignEvent (DesignEvent designEvent)
		{
			var eventName = designEvent.Name.ToDashSeparated();
			AppsFlyer.trackRichEvent(eventName, designEvent.Parameters as Dictionary<string, string>);
			
			return true;
		}

		/// <summary>
		/// Only spending of a premium resource is reported. The static model lookup by ResourceType
		/// must return a non-null resource marked premium, and the operation must be Substraction;
		/// anything else returns true with nothing sent. Example: subtracting 50 of a premium
		/// resource sends af_spent_credits with af_price "50".
		/// </summary>
		private bool SendResourceEvent (ResourceEvent resourceEvent)
		{
		
			var resourceModel = GameStaticModel.GetResource(resourceEvent.ResourceType);
			if (resourceModel == null || !resourceModel.premium || resourceEvent.OperationType != ResourceEvent.EType.Substraction)
			{
				return true;
			}

			string eventName = "af_spent_credits";
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("af_price", resourceEvent.ResourceAmount.ToString());
			parameters.Add("af_content_type", resourceEvent.ItemType);
			parameters.Add("af_content_id", resourceEvent.ItemId);
			AppsFlyer.trackRichEvent(eventName, parameters);
			
			return true;
		}

		/// <summary>
		/// Sends level and score as integer strings; LevelAchievedEvent defaults score to 0, so
		/// af_score is "0" when the caller gave none.
		/// </summary>
		private bool SendLevelAchievedEvent (LevelAchievedEvent levelAchievedEvent)
		{
			string eventName = "af_level_achieved";
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("af_level", levelAchievedEvent.level.ToString());
			parameters.Add("af_score", levelAchievedEvent.score.ToString());
			AppsFlyer.trackRichEvent(eventName, parameters);
			
			return true;
		}

		/// <summary>
		/// Sends an empty parameter set; the event type alone carries the meaning.
		/// </summary>
		private bool SendCompleteRegistrationEvent (CompleteRegistrationEvent completeRegistrationEvent)
		{
			string eventName = "af_complete_registration";
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			AppsFlyer.trackRichEvent(eventName, parameters);
			
			return true;
		}

		/// <summary>
		/// af_success comes from bool.ToString, so it is "True". TutorialCompletionEvent always
		/// sets success to true, so the value never changes.
		/// </summary>
		private bool SendTutorialCompletionEvent (TutorialCompletionEvent tutorialCompletionEvent)
		{
			string eventName = "af_tutorial_completion";
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("af_success", tutorialCompletionEvent.success.ToString());
			parameters.Add("af_content_id", tutorialCompletionEvent.tutorialId);
			AppsFlyer.trackRichEvent(eventName, parameters);
			
			return true;
		}

		/// <summary>
		/// Price uses the invariant culture, as in SendBusinessEvent. af_payment_info_available is
		/// always "True", since the event's flag is set only by its initializer.
		/// </summary>
		private bool SendCheckoutInitiatedEvent (CheckoutInitiatedEvent checkoutInitiatedEvent)
		{
			string eventName = "af_initiated_checkout";
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("af_content_type", checkoutInitiatedEvent.itemType);
			parameters.Add("af_content_id", checkoutInitiatedEvent.itemId);
			parameters.Add("af_currency", checkoutInitiatedEvent.currency);
			parameters.Add("af_price", checkoutInitiatedEvent.price.ToString(System.Globalization.CultureInfo.InvariantCulture));
			parameters.Add("af_payment_info_available", checkoutInitiatedEvent.isPaymentInfoAvailable.ToString());
			AppsFlyer.trackRichEvent(eventName, parameters);
			
			return true;
		}

		/// <summary>
		/// With RateEvent's defaults this sends af_rating_value "5", af_max_rating_value "5" and
		/// APP_RATE as both content type and id.
		/// </summary>
		private bool SendRateEvent (RateEvent rateEvent)
		{
			string eventName = "af_rate";
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("af_rating_value", rateEvent.ratingValue.ToString());
			parameters.Add("af_content_type", rateEvent.contentType);
			parameters.Add("af_content_id", rateEvent.contentId);
			parameters.Add("af_max_rating_value", rateEvent.maxRatingValue.ToString());
			AppsFlyer.trackRichEvent(eventName, parameters);
			
			return true;
		}

		/// <summary>
		/// Sends the achievement description as the only parameter.
		/// </summary>
		private bool SendAchievementUnlockedEvent (AchievementUnlockedEvent achievementUnlockedEvent)
		{
			string eventName = "af_achievement_unlocked";
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("af_description", achievementUnlockedEvent.description);
			AppsFlyer.trackRichEvent(eventName, parameters);
			
			return true;
		}

		/// <summary>
		/// Same shape as the achievement event, with the share description under af_description.
		/// </summary>
		private bool SendSocialShareEvent (SocialShareEvent socialShareEvent)
		{
			string eventName = "af_share";
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("af_description", socialShareEvent.description);
			AppsFlyer.trackRichEvent(eventName, parameters);
			
			return true;
		}

		/// <summary>
		/// Same shape again, with the invite description under af_description.
		/// </summary>
		private bool SendSocialInviteEvent (SocialInviteEvent socialInviteEvent)
		{
			string eventName = "af_invite";
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("af_description", socialInviteEvent.description);
			AppsFlyer.trackRichEvent(eventName, parameters);
			
			return true;
		}

		/// <summary>
		/// Sends an empty parameter set.
		/// </summary>
		private bool SendLoginEvent (LoginEvent loginEvent)
		{
			string eventName = "af_login";
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			AppsFlyer.trackRichEvent(eventName, parameters);
			
			return true;
		}

		/// <summary>
		/// Sends an empty parameter set.
		/// </summary>
		private bool SendOpenedFromPushNotificationEvent (OpenedFromPushNotificationEvent openedFromPushNotificationEvent)
		{
			string eventName = "af_opened_from_push_notification";
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			AppsFlyer.trackRichEvent(eventName, parameters);
			
			return true;
		}

		/// <summary>
		/// Names the callback object for both init and createValidateInAppListener, so SDK results
		/// and billing validation reach the same receiver.
		/// </summary>
		private static string TRACKER_CALLBACKS_ID = "AppsFlyerTrackerCallbacks";
	}
}
