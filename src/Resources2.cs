using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace DataAcquisition
{
  [DebuggerNonUserCode]
  [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
  internal class Resources2
  {
    private static ResourceManager resourceManager;
    private static CultureInfo resourceCulture;

    internal Resources2()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      get
      {
        if (Resources2.resourceManager == null)
          Resources2.resourceManager = new ResourceManager("ALLENEX.Properties.Resources", typeof (Resources2).Assembly);
        return Resources2.resourceManager;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
      get => Resources2.resourceCulture;
      set => Resources2.resourceCulture = value;
    }

    internal static Bitmap close_32x32 => (Bitmap) Resources2.ResourceManager.GetObject(nameof (close_32x32), Resources2.resourceCulture);

    internal static Bitmap contact_32x32 => (Bitmap) Resources2.ResourceManager.GetObject(nameof (contact_32x32), Resources2.resourceCulture);

    internal static Bitmap convert_32x32 => (Bitmap) Resources2.ResourceManager.GetObject(nameof (convert_32x32), Resources2.resourceCulture);

    internal static string curveTESTEL => Resources2.ResourceManager.GetString(nameof (curveTESTEL), Resources2.resourceCulture);

    internal static string curveTESTST => Resources2.ResourceManager.GetString(nameof (curveTESTST), Resources2.resourceCulture);

    internal static string curveTESTST2 => Resources2.ResourceManager.GetString(nameof (curveTESTST2), Resources2.resourceCulture);

    internal static Bitmap general_32x32 => (Bitmap) Resources2.ResourceManager.GetObject(nameof (general_32x32), Resources2.resourceCulture);

    internal static Bitmap general_32x321 => (Bitmap) Resources2.ResourceManager.GetObject(nameof (general_32x321), Resources2.resourceCulture);

    internal static Bitmap ide_32x32 => (Bitmap) Resources2.ResourceManager.GetObject(nameof (ide_32x32), Resources2.resourceCulture);

    internal static Bitmap play_32x32 => (Bitmap) Resources2.ResourceManager.GetObject(nameof (play_32x32), Resources2.resourceCulture);

    internal static Bitmap printlayoutview_32x32 => (Bitmap) Resources2.ResourceManager.GetObject(nameof (printlayoutview_32x32), Resources2.resourceCulture);

    internal static Bitmap radio_32x32 => (Bitmap) Resources2.ResourceManager.GetObject(nameof (radio_32x32), Resources2.resourceCulture);

    internal static Bitmap satellite_32x32 => (Bitmap) Resources2.ResourceManager.GetObject(nameof (satellite_32x32), Resources2.resourceCulture);

    internal static Bitmap ste_about => (Bitmap) Resources2.ResourceManager.GetObject(nameof (ste_about), Resources2.resourceCulture);

    internal static Bitmap tag_32x32 => (Bitmap) Resources2.ResourceManager.GetObject(nameof (tag_32x32), Resources2.resourceCulture);

    internal static Bitmap technology_32x32 => (Bitmap) Resources2.ResourceManager.GetObject(nameof (technology_32x32), Resources2.resourceCulture);

    internal static Bitmap upload_32x32 => (Bitmap) Resources2.ResourceManager.GetObject(nameof (upload_32x32), Resources2.resourceCulture);
  }
}
