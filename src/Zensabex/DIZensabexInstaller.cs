using UnityEngine;
using Zenject;

namespace Zaltanix.Zensabex
{
	public class DIZensabexInstaller : MonoInstaller
	{
		public ZensabexSystem zensabexSystem;

		public override void InstallBindings()
		{
			// ZensabexSystem is a scene instance, so every injection point shares it.
			Container.Bind<ZensabexSystem>().FromInstance(zensabexSystem).AsSingle();
			// These call types are resolved fresh for each impression or click.
			Container.Bind<CallZensabexRegisterClick>();
			Container.Bind<CallZensabexRegisterClickInstall>();
			Container.Bind<CallZensabexRegisterImpression>();
		}
	}
}
