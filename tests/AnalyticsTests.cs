/*
 * Checks the analytics code on a small test container. AppsFlyerAnalyticsProvider, resolved as the
 * bound IAnalyticsProvider, must map each handled event to one AppsFlyer call, skip the others,
 * set itself up in a fixed order, and start when InitializeAnalytics is injected.
 * EditorAnalyticsProvider must log only some event kinds. AnalyticsSettings must follow its flags
 * only in the editor or in debug builds. The AppsFlyer class prints each call, so most tests
 * capture console output through TestHost.Capture and compare it as text. Application.isEditor and
 * Debug.isDebugBuild are static, so the constructor resets both before every test.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using Zaltanix.Analytics.Settings;
using Zaltanix.Core.Analytics;
using Zaltanix.IdleMarket.Utils;
using Zenject;
using zaltanix.corebase;
using zaltanix.idlecats;
using static Zaltanix.Tests.TestHost;

namespace Zaltanix.Tests
{
	public class AnalyticsTests
	{
		public AnalyticsTests ()
		{
			Application.isEditor = false;
			Debug.isDebugBuild = false;
		}

		/// <summary>
		/// Each call builds a fresh container, so each test gets its own AsSingle provider. The
		/// resources set up what is tracked: gems is premium and coins is not, and any other type,
		/// such as stars, gives null from GetResource.
		/// </summary>
		private static DiContainer Container ()
		{
			var container = new DiContainer();
			// No AppleId is set, and the setup test expects setAppID to receive AndroidId.
			container.Bind<AppsFlyerSettings>().FromInstance(new AppsFlyerSettings { AppKey = "key", AndroidId = "com.zaltanix.test" });
			container.Bind<AnalyticsSettings>().FromInstance(ScriptableObject.CreateInstance<AnalyticsSettings>());
			container.Bind<IGameStaticModel>().FromInstance(new GameStaticModel { resources = new Dictionary<string, ResourceStaticModel>
			{
				{ "gems", new ResourceStaticModel { premium = true } },
				{ "coins", new ResourceStaticModel() },
			} });
			container.Bind<IAnalyticsProvider>().To<AppsFlyerAnalyticsProvider>().AsSingle();
			return container;
		}

		/// <summary>
		/// Each row pairs an event with the text printed inside trackRichEvent: the event name,
		/// then the values the provider passes, or null when it passes none. Design names match
		/// ToDashSeparated: "shop_opened Twice" breaks at the underscore and the space into
		/// shop-opened-Twice, which becomes shop-opened-twice. RateEvent(5, 4) gives
		/// af_rating_value=4 and af_max_rating_value=5. Prices such as 1.99 must keep the dot.
		/// </summary>
		public static TheoryData<IEvent, string> TrackedEvents => new TheoryData<IEvent, string>
		{
			{ new BusinessEvent("gems", "pack", 1.99f, "1,99 €", "EUR", "shop"), "af_purchase, {af_content_type=gems, af_content_id=pack, af_currency=EUR, af_quantity=1, af_revenue=1.99}" },
			{ new CheckoutInitiatedEvent("gems", "pack", 2.5f, "EUR"), "af_initiated_checkout, {af_content_type=gems, af_content_id=pack, af_currency=EUR, af_price=2.5, af_payment_info_available=True}" },
			{ new DesignEvent("LevelUp", new Dictionary<string, string> { { "level", "5" } }), "level-up, {level=5}" },
			{ new DesignEvent("shop_opened Twice"), "shop-opened-twice, null" },
			{ new ResourceEvent(ResourceEvent.EType.Substraction, "upgrade", "cat_bed", 30, "gems"), "af_spent_credits, {af_price=30, af_content_type=upgrade, af_content_id=cat_bed}" },
			{ new LevelAchievedEvent(4, 120), "af_level_achieved, {af_level=4, af_score=120}" },
			{ new CompleteRegistrationEvent(), "af_complete_registration, {}" },
			{ new TutorialCompletionEvent("intro"), "af_tutorial_completion, {af_success=True, af_content_id=intro}" },
			{ new RateEvent(5, 4), "af_rate, {af_rating_value=4, af_content_type=APP_RATE, af_content_id=APP_RATE, af_max_rating_value=5}" },
			{ new AchievementUnlockedEvent("first cat"), "af_achievement_unlocked, {af_description=first cat}" },
			{ new SocialShareEvent("shared"), "af_share, {af_description=shared}" },
			{ new SocialInviteEvent("invited"), "af_invite, {af_description=invited}" },
			{ new LoginEvent(), "af_login, {}" },
			{ new OpenedFromPushNotificationEvent(), "af_opened_from_push_notification, {}" },
		};

		[Theory, MemberData(nameof(TrackedEvents))]
		public void AppsFlyerTracksEachHandledEventAsItsRichEvent (IEvent analyticsEvent, string expected)
		{
			var provider = Container().Resolve<IAnalyticsProvider>();
			// Prices go out in invariant culture even where a comma separates decimals.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			// The lambda sets sent, so SendEvent's result can be checked after Capture returns.
			var sent = false;

			var output = Capture(() => sent = provider.SendEvent(analyticsEvent));

			Assert.True(sent);
			// Out must hold exactly this one line, so any other AppsFlyer call made while sending
			// fails the test.
			Assert.Equal("AppsFlyer.trackRichEvent(" + expected + ")\n", output.Out);
		}

		[Fact]
		public void AppsFlyerTracksNothingWhenOffOrForUntrackedResourcesAndTypes ()
		{
			var provider = Container().Resolve<IAnalyticsProvider>();
			// SendEvent must accept each of these with true and still print nothing: coins is not
			// premium, stars has no resource, an Addition is not a spend, and error and video-ad
			// events get no AppsFlyer call.
			var untracked = new IEvent[]
			{
				new ResourceEvent(ResourceEvent.EType.Substraction, "upgrade", "cat_bed", 30, "coins"),
				new ResourceEvent(ResourceEvent.EType.Substraction, "upgrade", "cat_bed", 30, "stars"),
				new ResourceEvent(ResourceEvent.EType.Addition, "reward", "chest", 30, "gems"),
				new ErrorEvent("Crash", ErrorEvent.ESeverity.Error, "boom"),
				new VideoAdEvent(VideoAdEvent.VIDEO_AD_EVENT_ACTION.Saw),
			};

			var output = Capture(() =>
			{
				foreach (var analyticsEvent in untracked)
				{
					Assert.True(provider.SendEvent(analyticsEvent));
				}
				// LoginEvent is tracked in TrackedEvents, so here its silence can come only from
				// isEditor or isDebugBuild, and each flag is set on its own.
				Application.isEditor = true;
				Assert.True(provider.SendEvent(new LoginEvent()));
				Application.isEditor = false;
				Debug.isDebugBuild = true;
				Assert.True(provider.SendEvent(new LoginEvent()));
			});

			// None of the seven sends may print a line.
			Assert.Equal("", output.Out);
		}

		[Fact]
		public void AppsFlyerSetUpGivesKeyAppIdInitListenerUserAndCurrency ()
		{
			var provider = Container().Resolve<IAnalyticsProvider>();

			var output = Capture(() =>
			{
				provider.Initialize();
				provider.SetUserId("user-1");
				provider.SetCurrencyCode("EUR");
			});

			// Only lines that start with "AppsFlyer." are compared, and they must come in this
			// order. With isDebugBuild false, no setIsDebug, getConversionData or trackAppLaunch
			// line may appear among them.
			Assert.Equal(new[]
			{
				"AppsFlyer.setAppsFlyerKey(key)",
				"AppsFlyer.setAppID(com.zaltanix.test)",
				"AppsFlyer.init(key, AppsFlyerTrackerCallbacks)",
				"AppsFlyer.createValidateInAppListener(AppsFlyerTrackerCallbacks, onInAppBillingSuccess, onInAppBillingFailure)",
				"AppsFlyer.setCustomerUserID(user-1)",
				"AppsFlyer.setCurrencyCode(EUR)",
			}, output.Out.Split('\n').Where(line => line.StartsWith("AppsFlyer.")));
		}

		[Fact]
		public void InitializeAnalyticsInitializesTheBoundProviderWhenInjected ()
		{
			var container = Container();

			// The test never calls Initialize, so the init line can come only from injecting
			// InitializeAnalytics.
			var output = Capture(() => container.Inject(new InitializeAnalytics()));

			// The check uses Contains rather than Equal, because other setup lines are printed
			// around this one.
			Assert.Contains("AppsFlyer.init(key, AppsFlyerTrackerCallbacks)\n", output.Out);
		}

		[Fact]
		public void EditorLogsDesignResourceErrorAndBusinessEventsOnly ()
		{
			var provider = new EditorAnalyticsProvider();

			var output = Capture(() =>
			{
				// This send shows the design layout: path entries and the name joined by slashes,
				// then each field as key:value on its own line, then the value, printed here as 3.
				Assert.True(provider.SendEvent(new DesignEvent("Upgrade", new Dictionary<string, string> { { "cat", "tom" } }, new List<string> { "shop", "cats" }, 3f)));
				Assert.True(provider.SendEvent(new DesignEvent("Opened")));
				Assert.True(provider.SendEvent(new ResourceEvent(ResourceEvent.EType.Addition, "reward", "chest", 50, "coins")));
				Assert.True(provider.SendEvent(new ResourceEvent(ResourceEvent.EType.Substraction, "upgrade", "bed", 3, "gems")));
				Assert.True(provider.SendEvent(new ErrorEvent("Crash", ErrorEvent.ESeverity.Error, "boom")));
				Assert.True(provider.SendEvent(new BusinessEvent("gems", "pack", 1.99f, "1,99 €", "EUR", "shop")));
				// A LoginEvent and a null event are both refused with false and print nothing.
				Assert.False(provider.SendEvent(new LoginEvent()));
				Assert.False(provider.SendEvent(null));
			});

			// The layouts differ. Only Design closes its bracket. An Addition prints + and a
			// Substraction prints -. Business uses the price string "1,99 €", not the float, and
			// ends with a space after it.
			Assert.Equal("#Analytics#[Design -> shop/cats/Upgrade]\ncat:tom\n3\n"
				+ "#Analytics#[Design -> Opened]\n"
				+ "#Analytics#[Resource -> +50 coins in chest (reward)\n"
				+ "#Analytics#[Resource -> -3 gems in bed (upgrade)\n"
				+ "#Analytics#[Business -> Purchased pack (gems) for 1,99 € \n", output.Out);
			// Errors go to standard error instead of standard output.
			Assert.Equal("#Analytics#[Error -> Crash: boom\n", output.Error);
		}

		/// <summary>
		/// In the first two rows, the editor or a debug build makes each property equal its flag,
		/// and the flags are set opposite to each other. In the last row, a release player reports
		/// both as true although both flags are false.
		/// </summary>
		[Theory]
		[InlineData(true, false, true, false, true, false)]
		[InlineData(false, true, false, true, false, true)]
		[InlineData(false, false, false, false, true, true)]
		public void AnalyticsSettingsFollowTheirFlagsOnlyInEditorAndDebugBuilds (bool isEditor, bool isDebugBuild,
			bool analyticsFlag, bool testPurchaseFlag, bool analyticsEnabled, bool testPurchaseEnabled)
		{
			var settings = ScriptableObject.CreateInstance<AnalyticsSettings>();
			// The flags are serialized fields, set in the asset as the inspector would.
			var fields = BindingFlags.Instance | BindingFlags.NonPublic;
			// These private field names must match AnalyticsSettings exactly. After a rename,
			// GetField returns null and SetValue throws a NullReferenceException.
			typeof(AnalyticsSettings).GetField("_analyticsInDevelopmentEnabled", fields).SetValue(settings, analyticsFlag);
			// The field holds an ObscuredBool, so the bool is converted first. Reflection's
			// SetValue applies no implicit conversion and would reject a boxed bool.
			typeof(AnalyticsSettings).GetField("_testPurchaseAnalyticsEnabled", fields).SetValue(settings, (ObscuredBool)testPurchaseFlag);
			Application.isEditor = isEditor;
			Debug.isDebugBuild = isDebugBuild;

			Assert.Equal(analyticsEnabled, settings.areAnalyticsEnabled);
			Assert.Equal(testPurchaseEnabled, (bool)settings.areTestPurchaseAnalyticsEnabled);
		}
	}
}
