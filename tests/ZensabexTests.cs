/*
 * Tests drive the Zensabex widgets through a DI container wired as the scene wires them, against a
 * local GameServer on a fixed port that serves files from a temporary folder. The constructor
 * writes the test image, starts the server, binds the player models, server settings and menu
 * provider, runs the installer, then injects the system, each widget and the controller before
 * calling Initialize. Each test fills the dynamic model's campaign dictionary, runs EnableZensabex
 * under Capture, and checks widget state together with the server and store lines printed to the
 * console. Dispose stops the server and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;
using Zaltanix.Zensabex;
using Zenject;
using zaltanix.corebase.user;
using zaltanix.coreserver;
using zaltanix.idlecats;
using zaltanix.ui;
using static Zaltanix.Tests.TestHost;

namespace Zaltanix.Tests
{
	/// <summary>
	/// The widgets as the scene joins them, with the game's server stand-in on 127.0.0.1.
	/// </summary>
	public class ZensabexTests : IDisposable
	{
		/// <summary>
		/// The slow listener in one test uses PORT + 1, so it can run while the GameServer holds
		/// this port.
		/// </summary>
		private const int PORT = 18765;
		/// <summary>
		/// Written to cat.png and expected back, byte for byte, as a widget's static image after
		/// download.
		/// </summary>
		private static readonly byte[] IMAGE = { 137, 80, 78, 71 };
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own folder, which
		/// Dispose removes.
		/// </summary>
		private readonly string _folder = Directory.CreateTempSubdirectory().FullName;
		private readonly GameServer _server;
		private readonly DiContainer _container = new DiContainer();
		/// <summary>
		/// Game 3 counts as installed, so a campaign for game 3 is expected to get no widget.
		/// </summary>
		private readonly UserModel _user = new UserModel { installed_apps = new List<int> { 3 } };
		private readonly GameDynamicModel _gameModel = new GameDynamicModel();
		private readonly GameStaticModel _staticModel = new GameStaticModel { configuration = new ConfigurationStaticModel { isZensaBexEnabled = true } };
		private readonly ZensabexSystem _system = new ZensabexSystem();
		/// <summary>
		/// Exactly two widgets, so at most two campaigns can be shown at a time.
		/// </summary>
		private readonly ZensabexWidgetsController _controller = new ZensabexWidgetsController { widgets = new List<ZensabexWidget> { new ZensabexWidget(), new ZensabexWidget() } };

		public ZensabexTests ()
		{
			File.WriteAllBytes(Path.Combine(_folder, "cat.png"), IMAGE);
			_server = new GameServer(PORT, _folder);
			// Registered under the "localplayer" id, so only injections asking for that id receive
			// these models.
			_container.Bind<UserModel>().FromInstance(_user).WithId("localplayer");
			_container.Bind<GameDynamicModel>().FromInstance(_gameModel).WithId("localplayer");
			_container.Bind<GameStaticModel>().FromInstance(_staticModel);
			_container.Bind<CoreServerSettings>().FromInstance(new CoreServerSettings { url = "http://127.0.0.1:" + PORT, session = "s1" });
			_container.Bind<MenuProvider>();
			Install(_container, new DIZensabexInstaller { zensabexSystem = _system });
			_container.Inject(_system);
			_controller.widgets.ForEach(_container.Inject);
			_container.Inject(_controller);
			_controller.Initialize();
		}

		public void Dispose ()
		{
			_server.Dispose();
			Directory.Delete(_folder, true);
		}

		private static ZensabexGameDynamicModel Campaign (int gameId, string video = null, string image = "cat.png", bool show = true)
		{
			return new ZensabexGameDynamicModel { show = show, game_id = gameId, video = video, image = "http://127.0.0.1:" + PORT + "/" + image, store_android = "market://game" + gameId };
		}

		/// <summary>
		/// Keeps only the server's request logs and the store-opening lines, so other console
		/// output does not affect the assertions.
		/// </summary>
		private static IEnumerable<string> ServerAndStore (string output)
		{
			return output.Split('\n').Where(line => line.StartsWith("#Server#") || line.StartsWith("Application."));
		}

		private (ZensabexWidget, ZensabexWidget) Widgets => (_controller.widgets[0], _controller.widgets[1]);

		[Fact]
		public void EnableGivesCampaignsThatShouldShowTheirWidgetsInOrderAndShowsThem ()
		{
			// Expected result: "hidden" is skipped because show is false, "installed" because game
			// 3 is installed, and "empty" because its entry is null; "video" and "image" fill the
			// two widgets, and "beyond" has no widget left.
			_gameModel.zensabex = new Dictionary<string, ZensabexGameDynamicModel>
			{
				{ "hidden", Campaign(1, show: false) },
				{ "installed", Campaign(3) },
				{ "empty", null },
				{ "video", Campaign(4, video: "http://127.0.0.1/cat.mp4") },
				{ "image", Campaign(5) },
				{ "beyond", Campaign(6) },
			};

			var output = Capture(_controller.EnableZensabex);

			var (video, image) = Widgets;
			Assert.Equal(("video", true, true), (video.CampaignID, video.IsVideoPlaying, video.IsVisible));
			Assert.Equal(("image", true), (image.CampaignID, image.IsVisible));
			Assert.Equal(IMAGE, image.StaticImage.bytes);
			Assert.DoesNotContain("beyond", output.Out);
		}

		[Fact]
		public void FailedDownloadLeavesItsWidgetHidden ()
		{
			// missing.png is not in the served folder, so the server answers 404.
			_gameModel.zensabex = new Dictionary<string, ZensabexGameDynamicModel> { { "missing", Campaign(5, image: "missing.png") } };

			var output = Capture(_controller.EnableZensabex);

			Assert.Equal(("missing", false, false), (Widgets.Item1.CampaignID, Widgets.Item1.IsShowingStaticImage, Widgets.Item1.IsVisible));
			Assert.Contains("Failed to download image for missing with error HTTP/1.1 404", output.Error);
			Assert.Empty(ServerAndStore(output.Out));
		}

		[Fact]
		public void DisableWhileAnImageDownloadsLeavesItsWidgetHiddenAndEmpty ()
		{
			// This listener holds the image request open and calls DisableZensabex before
			// answering, so the download is still pending when Disable runs.
			using var slow = new HttpListener();
			slow.Prefixes.Add("http://127.0.0.1:" + (PORT + 1) + "/");
			slow.Start();
			var serving = Task.Run(() =>
			{
				var context = slow.GetContext();
				_controller.DisableZensabex();
				context.Response.Close();
			});
			var campaign = Campaign(5);
			campaign.image = "http://127.0.0.1:" + (PORT + 1) + "/cat.png";
			_gameModel.zensabex = new Dictionary<string, ZensabexGameDynamicModel> { { "image", campaign } };

			Capture(_controller.EnableZensabex);

			// Waiting makes sure Disable has run and the response has been closed before the
			// widget is checked.
			serving.Wait();
			Assert.Equal((null, false, false), (Widgets.Item1.CampaignID, Widgets.Item1.IsShowingStaticImage, Widgets.Item1.IsVisible));
		}

		[Fact]
		public void NothingIsAssignedWhenZensabexIsOffOrInstalledAppsAreUnknown ()
		{
			_gameModel.zensabex = new Dictionary<string, ZensabexGameDynamicModel> { { "image", Campaign(5) } };

			// Enable is tried once with the feature off, then switched back on, so the second call
			// tests only the case where installed_apps is null.
			_staticModel.configuration.isZensaBexEnabled = false;
			Capture(_controller.EnableZensabex);
			_staticModel.configuration.isZensaBexEnabled = true;
			_user.installed_apps = null;
			Capture(_controller.EnableZensabex);

			Assert.Null(Widgets.Item1.CampaignID);
		}

		[Fact]
		public void SecondEnableOnlyResumesVideosAndEnableAfterDisableAssignsAgain ()
		{
			_gameModel.zensabex = new Dictionary<string, ZensabexGameDynamicModel> { { "video", Campaign(4, video: "http://127.0.0.1/cat.mp4") } };
			Capture(_controller.EnableZensabex);
			var (video, unused) = Widgets;
			// Hides the widget to check that a second Enable only resumes playback and does not
			// assign or register anything again.
			video.Hide();

			var again = Capture(_controller.EnableZensabex);

			Assert.Equal(("video", true), (video.CampaignID, video.IsVideoPlaying));
			Assert.Empty(ServerAndStore(again.Out));
			Assert.Null(unused.CampaignID);

			// After Disable the assignment is cleared, so the next Enable counts as new and
			// registers exactly one impression.
			Capture(_controller.DisableZensabex);
			Assert.Equal((null, false), (video.CampaignID, video.IsVisible));

			var reassigned = Capture(_controller.EnableZensabex);

			Assert.Equal(("video", true), (video.CampaignID, video.IsVisible));
			Assert.Equal(new[] { "#Server# /Zensabex/RegisterImpression session=s1 campaignId=video" }, ServerAndStore(reassigned.Out));
		}

		[Fact]
		public void ImpressionClickAndInstallReachTheServerAndTheStoreOpens ()
		{
			_gameModel.zensabex = new Dictionary<string, ZensabexGameDynamicModel> { { "image", Campaign(5) } };

			var output = Capture(() =>
			{
				_controller.EnableZensabex();
				Widgets.Item1.OnClick();
				// The expected list holds exactly four lines, so this call for an id with no
				// campaign must print no further server or store line.
				_system.LaunchMarketForGameID("unknown");
			});

			Assert.Equal(new[]
			{
				"#Server# /Zensabex/RegisterImpression session=s1 campaignId=image",
				"#Server# /Zensabex/RegisterClick session=s1 campaignId=image",
				"Application.OpenURL(market://game5)",
				"#Server# /Zensabex/RegisterClickInstall session=s1 campaignId=image",
			}, ServerAndStore(output.Out));
		}

		[Fact]
		public void CallEndsInSuccessWhenTheServerAnswersAndInFailureWhenItIsUnreachable ()
		{
			// Same settings, but aimed at port 1 on localhost, where the test expects no server to
			// answer.
			var unreachable = new DiContainer();
			unreachable.Bind<CoreServerSettings>().FromInstance(new CoreServerSettings { url = "http://127.0.0.1:1", session = "s1" });
			unreachable.Bind<CallZensabexRegisterClick>();
			var results = new List<string>();

			Capture(() =>
			{
				// The assertion expects each callback to have run before Capture returns, in the
				// same order as the calls.
				_container.Resolve<CallZensabexRegisterClick>().Call(call => results.Add("success"), call => results.Add("failure"));
				unreachable.Resolve<CallZensabexRegisterClick>().Call(call => results.Add("success"), call => results.Add("failure"));
			});

			Assert.Equal(new[] { "success", "failure" }, results);
		}

		[Fact]
		public void HaveRewardOnlyWithPrizesToClaim ()
		{
			// prizes_to_claim is left at its default here; once it is set to 2, a reward is
			// expected.
			Assert.False(_system.HaveReward());
			_user.prizes_to_claim = 2;
			Assert.True(_system.HaveReward());
		}
	}
}
