/*
 * Empty class that the example program binds as a single instance.
 */
namespace zaltanix.ui
{
    public class MenuProvider
    {
    }
}
