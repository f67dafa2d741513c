using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using VeldaRex.Properties;

namespace VeldaRex.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        public Settings()
        {
        }

        private static VeldaRex.Properties.Settings defaultInstance = ((global::VeldaRex.Properties.Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new global::VeldaRex.Properties.Settings())));

        public static VeldaRex.Properties.Settings Default
        {
            get
            {
                return VeldaRex.Properties.Settings.defaultInstance;
            }
        }
    }
}
