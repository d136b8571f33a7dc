using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace edu.landalia.TPLTS
{
  [DebuggerNonUserCode]
  [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
  internal class Resources
  {
    private static ResourceManager resourceManager;
    private static CultureInfo resourceCulture;

    internal Resources()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      get
      {
        if (Resources.resourceManager == null)
          Resources.resourceManager = new ResourceManager("edu.landalia.TPLTS.Resources", typeof (Resources).Assembly);
        return Resources.resourceManager;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
      get => Resources.resourceCulture;
      set => Resources.resourceCulture = value;
    }

    internal static string STE_Notice => Resources.ResourceManager.GetString(nameof (STE_Notice), Resources.resourceCulture);

    internal static string AAA_Uncertainty_Mass => Resources.ResourceManager.GetString(nameof (AAA_Uncertainty_Mass), Resources.resourceCulture);

    internal static string AAA_Uncertainty_Gain => Resources.ResourceManager.GetString(nameof (AAA_Uncertainty_Gain), Resources.resourceCulture);

    internal static string STE_InputConcreteType => Resources.ResourceManager.GetString(nameof (STE_InputConcreteType), Resources.resourceCulture);

    internal static string STE_SelectConcreteType => Resources.ResourceManager.GetString(nameof (STE_SelectConcreteType), Resources.resourceCulture);
  }
}
