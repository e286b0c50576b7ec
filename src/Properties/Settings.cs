using System.Configuration;

namespace K2000DFB.Properties
{
    internal sealed partial class Settings
    {
        internal Settings()
        {
            SettingsSaving += Settings_SettingsSaving;
        }

        /// <summary>
        /// Mono's settings provider writes a setting that still holds its default as an empty
        /// value, which reads back as Color.Empty or "". Assigning every setting its own value
        /// before the save has each one written in full.
        /// </summary>
        private void Settings_SettingsSaving(object sender, System.ComponentModel.CancelEventArgs e)
        {
            foreach (SettingsProperty p in Properties)
            {
                this[p.Name] = this[p.Name];
            }
        }
    }
}
