// Stand-in for the robot-programming host's plug-in framework: the contract that the host
// program calls a plug-in through. The real framework ships with the host, which is not here.
using System;

namespace CPRogPluginFramework
{
    public interface ICPRogPluginCmd
    {
        string PluginName { get; }
        bool MotionTypeJoints { get; }
        int PluginInterfaceVersion { get; }
        void GetPluginDescription(ref string Version, ref string DescriptionShort, ref string Description);
        void GetPluginManufacturer(ref string Company, ref string website, ref string supportMail);
        int GetTargetPosition(int camNr, ref int resClass, ref float[] posCart, ref float[] oriEuler);
        int UpdatePosition(robotStatus robState, TimeSpan diffTime, double ovr, ref double[] joints, ref float[] positionMatrix, ref double[] orientationEuler, bool[] digitalIn, ref bool[] digitalOut);
        int Initialize();
        void SetPluginDirectoryPath(string path);
        void ShowGUI();
        void GetCamStatus(int camNr, ref string conStatus, ref string objStatus, ref string objStatusGlobal);
        void Shutdown();
        string LogMessage();
    }
}
