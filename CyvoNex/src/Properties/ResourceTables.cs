using System.Resources;

namespace CyvoNex.Properties
{
    // Resource tables read by key at run time: the parameter names (PARAM_<code>) and the display
    // texts of the enums (key = member name). Each class loads the .resx of the same name.

    internal static class ParameterResources
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("CyvoNex.Properties.ParameterResources", typeof(ParameterResources).Assembly);
    }

    internal static class BaudrateType
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("CyvoNex.Properties.BaudrateType", typeof(BaudrateType).Assembly);
    }

    internal static class CharaType
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("CyvoNex.Properties.CharaType", typeof(CharaType).Assembly);
    }

    internal static class CommMode
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("CyvoNex.Properties.CommMode", typeof(CommMode).Assembly);
    }

    internal static class InputType
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("CyvoNex.Properties.InputType", typeof(InputType).Assembly);
    }

    internal static class ParameterSwitchType
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("CyvoNex.Properties.ParameterSwitchType", typeof(ParameterSwitchType).Assembly);
    }
}
