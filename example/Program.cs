// The start: plays the host's part (Unity's scene) and no more. It reads the models and settings from
// game.json, binds what the scene would, and runs the project's own classes.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Zaltanix.Analytics.Settings;
using Zaltanix.Core.Analytics;
using Zaltanix.Frameworks.Clans.Model;
using Zaltanix.IdleMarket.Utils;
using Zaltanix.Zensabex;
using Zenject;
using zaltanix.corebase;
using zaltanix.corebase.user;
using zaltanix.coreserver;
using zaltanix.idlecats;
using zaltanix.ui;

// game.json is read from the program's own folder, not the working directory. Each top-level key
// fills one model or settings object.
var game = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "game.json")));
var staticModel = game["staticModel"].ToObject<GameStaticModel>();

var container = new DiContainer();
// Only injections that ask for the id "localplayer" get these models. A resolve without an id
// finds no binding and throws.
container.Bind<UserModel>().FromInstance(game["user"].ToObject<UserModel>()).WithId("localplayer");
container.Bind<GameDynamicModel>().FromInstance(game["dynamicModel"].ToObject<GameDynamicModel>()).WithId("localplayer");
container.Bind<GameStaticModel>().FromInstance(staticModel);
container.Bind<IGameStaticModel>().FromInstance(staticModel);
container.Bind<CoreServerSettings>().FromInstance(game["server"].ToObject<CoreServerSettings>());
container.Bind<AppsFlyerSettings>().FromInstance(game["appsFlyer"].ToObject<AppsFlyerSettings>());
container.Bind<AnalyticsSettings>().FromInstance(ScriptableObject.CreateInstance<AnalyticsSettings>());
container.Bind<IAnalyticsProvider>().To<AppsFlyerAnalyticsProvider>().AsSingle();
container.Bind<MenuProvider>().AsSingle();

var zensabexSystem = new ZensabexSystem();
// Each installer is injected before InstallBindings runs, because it reads the container from an
// injected property.
foreach (MonoInstaller installer in new MonoInstaller[] { new DIZensabexInstaller { zensabexSystem = zensabexSystem }, new DIClansInstaller() })
{
	container.Inject(installer);
	installer.InstallBindings();
}
container.Inject(zensabexSystem);
// Injecting it is enough: the tests check that this initializes the bound provider.
container.Inject(new InitializeAnalytics());

var controller = new ZensabexWidgetsController { widgets = new List<ZensabexWidget> { new ZensabexWidget(), new ZensabexWidget(), new ZensabexWidget() } };
controller.widgets.ForEach(container.Inject);
container.Inject(controller);
controller.Initialize();
controller.EnableZensabex();
foreach (var widget in controller.widgets)
{
	// Only a widget's Show sets IsVisible, so only widgets the controller showed get clicked.
	if (widget.IsVisible)
	{
		Console.WriteLine("Clicking the widget of " + widget.CampaignID);
		widget.OnClick();
	}
}
controller.DisableZensabex();

var analytics = container.Resolve<IAnalyticsProvider>();
// The tests check that AppsFlyer reports this purchase as af_purchase with revenue 1.99, and the
// design event as level-up with level=5.
analytics.SendEvent(new BusinessEvent("gems", "gem_pack_small", 1.99f, "1,99 €", "EUR", "shop"));
analytics.SendEvent(new DesignEvent("LevelUp", new Dictionary<string, string> { { "level", "5" } }));

var clan = container.Resolve<ClanFactory>().Create();
// PopulateObject fills the clan the factory made, and the converter draws each member from
// ClanMemberFactory.
JsonConvert.PopulateObject(game["clan"].ToString(), clan, new JsonSerializerSettings { Converters = { new ClanMemberConverter(container.Resolve<ClanMemberFactory>()) } });
// These casts hold only while DIClansInstaller binds ClanDynamicModel and ClanMember. Other
// bindings make them throw.
var clanModel = (ClanDynamicModel)clan;
Console.WriteLine("Clan " + clanModel.name + " (" + clanModel.members.Count + " members)");
foreach (var member in clanModel.members.Values)
{
	var clanMember = (ClanMember)member;
	Console.WriteLine("  " + clanMember.Id + ": " + clanMember.nick + ", elo " + clanMember.elo + ", level " + clanMember.level);
}
