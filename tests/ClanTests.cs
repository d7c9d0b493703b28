/*
 * Checks the clan model against DIClansInstaller's bindings on a container that each test builds
 * anew. JSON fills a clan made by ClanFactory, and ClanMemberConverter supplies its members. Each
 * factory call must return a new object of the bound type.
 */
using Newtonsoft.Json;
using Xunit;
using Zaltanix.Frameworks.Clans.Model;
using Zenject;
using static Zaltanix.Tests.TestHost;

namespace Zaltanix.Tests
{
    public class ClanTests
    {
        private readonly DiContainer _container = new DiContainer();

        public ClanTests()
        {
            Install(_container, new DIClansInstaller());
        }

        [Fact]
        public void ClanReadFromJsonHasClanMembersAndAReloadReplacesThem()
        {
            var settings = new JsonSerializerSettings { Converters = { new ClanMemberConverter(_container.Resolve<ClanMemberFactory>()) } };
            var clan = (ClanDynamicModel)_container.Resolve<ClanFactory>().Create();

            // Newtonsoft accepts these single-quoted strings. The member under key a must become a
            // ClanMember with its id, nick, elo and level set.
            JsonConvert.PopulateObject("{'name':'Whiskers','members':{'a':{'id':'m1','nick':'Tom','elo':1200,'level':7}}}", clan, settings);
            var member = Assert.IsType<ClanMember>(clan.members["a"]);
            Assert.Equal(("Whiskers", "m1", "Tom", 1200, 7), (clan.name, member.Id, member.nick, member.elo, member.level));

            // This second populate sends only members. Afterwards the map must hold key b alone,
            // so the earlier members are replaced rather than added to.
            JsonConvert.PopulateObject("{'members':{'b':{'id':'m2','nick':'Kit','elo':900,'level':2}}}", clan, settings);
            Assert.Equal(new[] { "b" }, clan.members.Keys);
            Assert.Equal("m2", ((ClanMember)clan.members["b"]).Id);
        }

        [Fact]
        public void FactoriesMakeANewInstanceOfTheBoundTypeEachTime()
        {
            var clanFactory = _container.Resolve<ClanFactory>();
            var memberFactory = _container.Resolve<ClanMemberFactory>();

            Assert.IsType<ClanDynamicModel>(clanFactory.Create());
            Assert.IsType<ClanMember>(memberFactory.Create());
            // Two Create calls must return different objects, since the member binding has no
            // AsSingle.
            Assert.NotSame(memberFactory.Create(), memberFactory.Create());
        }
    }
}
