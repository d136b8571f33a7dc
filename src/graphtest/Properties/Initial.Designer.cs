using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace graphtest.Properties
{
  [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.5.0.0")]
  internal sealed class Initial : ApplicationSettingsBase
  {
    public Initial()
    {
    }

    private static Initial defaultInstance = (Initial) SettingsBase.Synchronized((SettingsBase) new Initial());

    public static Initial Default => Initial.defaultInstance;

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("test")]
    public string test
    {
      get => (string) this[nameof (test)];
      set => this[nameof (test)] = value;
    }
  }
}
