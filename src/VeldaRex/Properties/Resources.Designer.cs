using System.Windows.Forms;

namespace VeldaRex.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    var manager = new global::System.Resources.ResourceManager("VeldaRex.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }

                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Icon VeldaRex
        {
            get
            {
                object @object = global::VeldaRex.Properties.Resources.ResourceManager.GetObject("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.Bm4kzDzR2jH", global::VeldaRex.Properties.Resources.resourceCulture);
                return (global::System.Drawing.Icon)@object;
            }
        }

        internal static global::System.Drawing.Bitmap DMRlogo
        {
            get
            {
                object @object = global::VeldaRex.Properties.Resources.ResourceManager.GetObject("fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.IhkCE5za0ky", global::VeldaRex.Properties.Resources.resourceCulture);
                return (global::System.Drawing.Bitmap)@object;
            }
        }
    }
}
