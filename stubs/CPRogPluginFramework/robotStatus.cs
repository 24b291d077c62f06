// Stand-in for the robot-programming host's plug-in framework: the robot state that the host
// hands to UpdatePosition. No plug-in here reads a member of it.
namespace CPRogPluginFramework
{
    public class robotStatus
    {
    }
}
