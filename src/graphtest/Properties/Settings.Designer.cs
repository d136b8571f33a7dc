using System.CodeDom.Compiler;
using System.Configuration;
using System.Data;
using System.Diagnostics;

namespace graphtest.Properties
{
  [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.5.0.0")]
  internal sealed partial class Settings : ApplicationSettingsBase
  {
    public Settings()
    {
    }

    private static Settings defaultInstance = (Settings) SettingsBase.Synchronized((SettingsBase) new Settings());

    public static Settings Default => Settings.defaultInstance;

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("test")]
    public string test
    {
      get => (string) this[nameof (test)];
      set => this[nameof (test)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("0")]
    public string deviceUpdate
    {
      get => (string) this[nameof (deviceUpdate)];
      set => this[nameof (deviceUpdate)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("5.0")]
    public string FRvoltage
    {
      get => (string) this[nameof (FRvoltage)];
      set => this[nameof (FRvoltage)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("0")]
    public string AAAminutes
    {
      get => (string) this[nameof (AAAminutes)];
      set => this[nameof (AAAminutes)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("10")]
    public string AAAseconds
    {
      get => (string) this[nameof (AAAseconds)];
      set => this[nameof (AAAseconds)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("0")]
    public string AAAStartChan
    {
      get => (string) this[nameof (AAAStartChan)];
      set => this[nameof (AAAStartChan)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("0")]
    public string AAAEndChan
    {
      get => (string) this[nameof (AAAEndChan)];
      set => this[nameof (AAAEndChan)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("10000")]
    public string AAAfrequency
    {
      get => (string) this[nameof (AAAfrequency)];
      set => this[nameof (AAAfrequency)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("10000")]
    public string AAAsamples
    {
      get => (string) this[nameof (AAAsamples)];
      set => this[nameof (AAAsamples)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("0")]
    public string AAApreTrig
    {
      get => (string) this[nameof (AAApreTrig)];
      set => this[nameof (AAApreTrig)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("0")]
    public string AAAtrigValue
    {
      get => (string) this[nameof (AAAtrigValue)];
      set => this[nameof (AAAtrigValue)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("0")]
    public string AAAtrigDelay
    {
      get => (string) this[nameof (AAAtrigDelay)];
      set => this[nameof (AAAtrigDelay)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("1")]
    public string AAAgraphCount
    {
      get => (string) this[nameof (AAAgraphCount)];
      set => this[nameof (AAAgraphCount)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("10")]
    public string AAA_Accelerometer
    {
      get => (string) this[nameof (AAA_Accelerometer)];
      set => this[nameof (AAA_Accelerometer)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("1")]
    public string AAA_Gain
    {
      get => (string) this[nameof (AAA_Gain)];
      set => this[nameof (AAA_Gain)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("1000")]
    public string AAAConcrete
    {
      get => (string) this[nameof (AAAConcrete)];
      set => this[nameof (AAAConcrete)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("10")]
    public string AAAMass
    {
      get => (string) this[nameof (AAAMass)];
      set => this[nameof (AAAMass)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("1")]
    public string AAAspring
    {
      get => (string) this[nameof (AAAspring)];
      set => this[nameof (AAAspring)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("")]
    public string register1
    {
      get => (string) this[nameof (register1)];
      set => this[nameof (register1)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("")]
    public string register2
    {
      get => (string) this[nameof (register2)];
      set => this[nameof (register2)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("")]
    public string register3
    {
      get => (string) this[nameof (register3)];
      set => this[nameof (register3)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("")]
    public string register4
    {
      get => (string) this[nameof (register4)];
      set => this[nameof (register4)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("")]
    public string register5
    {
      get => (string) this[nameof (register5)];
      set => this[nameof (register5)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("0")]
    public int AAArangeBox
    {
      get => (int) this[nameof (AAArangeBox)];
      set => this[nameof (AAArangeBox)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("0")]
    public int AAAmethod
    {
      get => (int) this[nameof (AAAmethod)];
      set => this[nameof (AAAmethod)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("0")]
    public int AAAtrigType
    {
      get => (int) this[nameof (AAAtrigType)];
      set => this[nameof (AAAtrigType)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("0")]
    public int AAAgraphMethod
    {
      get => (int) this[nameof (AAAgraphMethod)];
      set => this[nameof (AAAgraphMethod)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("False")]
    public bool AAAbackground
    {
      get => (bool) this[nameof (AAAbackground)];
      set => this[nameof (AAAbackground)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("False")]
    public bool AAAcontinuous
    {
      get => (bool) this[nameof (AAAcontinuous)];
      set => this[nameof (AAAcontinuous)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("False")]
    public bool AAANoCal
    {
      get => (bool) this[nameof (AAANoCal)];
      set => this[nameof (AAANoCal)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("False")]
    public bool AAAExtTrig
    {
      get => (bool) this[nameof (AAAExtTrig)];
      set => this[nameof (AAAExtTrig)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("False")]
    public bool AAAExtClk
    {
      get => (bool) this[nameof (AAAExtClk)];
      set => this[nameof (AAAExtClk)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("True")]
    public bool AAAfilter
    {
      get => (bool) this[nameof (AAAfilter)];
      set => this[nameof (AAAfilter)] = value;
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    public DataTable DeviceData
    {
      get => (DataTable) this[nameof (DeviceData)];
      set => this[nameof (DeviceData)] = value;
    }
  }
}
