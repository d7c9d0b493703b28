/*
 * Static configuration, read with the static model, holding the isZensaBexEnabled flag.
 */
namespace zaltanix.idlecats
{
    public class ConfigurationStaticModel
    {
        public bool isZensaBexEnabled;
    }
}
