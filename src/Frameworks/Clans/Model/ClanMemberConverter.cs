using System;
using Newtonsoft.Json.Converters;

namespace Zaltanix.Frameworks.Clans.Model
{
    /// <summary>
    /// Lets the JSON reader fill ClanDynamicModel.members: each member is made by the factory, so the
    /// bindings choose its type.
    /// </summary>
    public class ClanMemberConverter : CustomCreationConverter<IClanMember>
    {
        private readonly ClanMemberFactory _clanMemberFactory;

        public ClanMemberConverter(ClanMemberFactory clanMemberFactory)
        {
            _clanMemberFactory = clanMemberFactory;
        }

        public override IClanMember Create(Type objectType)
        {
            return _clanMemberFactory.Create();
        }
    }
}
