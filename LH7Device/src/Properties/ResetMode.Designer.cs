namespace LH7Device.Properties
{
    /// <summary>
    ///   Strongly typed resource class for the display texts of the ResetMode values, keyed by member name.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ResetMode
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal ResetMode()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("LH7Device.Properties.ResetMode", typeof(ResetMode).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
