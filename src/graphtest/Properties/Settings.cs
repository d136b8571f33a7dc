using System.Configuration;

namespace graphtest.Properties
{
  internal sealed partial class Settings
  {
    /// <summary>
    /// Mono's settings provider writes an empty value for every setting still at its default, so
    /// each value is set explicitly before saving; the next start then reads what was saved.
    /// </summary>
    public override void Save()
    {
      foreach (SettingsProperty property in this.Properties)
        this[property.Name] = this[property.Name];
      base.Save();
    }
  }
}
