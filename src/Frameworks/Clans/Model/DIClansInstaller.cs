using Zenject;

namespace Zaltanix.Frameworks.Clans.Model
{
    public class DIClansInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            // Each Create of the factories makes a new instance of the bound type.
            Container.Bind<IClan>().To<ClanDynamicModel>();
            Container.Bind<IClanMember>().To<ClanMember>();
            Container.Bind<ClanFactory>().AsSingle();
            Container.Bind<ClanMemberFactory>().AsSingle();
        }
    }
}
