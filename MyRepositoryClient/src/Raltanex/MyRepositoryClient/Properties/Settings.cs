namespace Raltanex.MyRepositoryClient.Properties
{
    internal sealed partial class Settings
    {
        public Settings()
        {
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }

        /// <summary>
        /// Sets every setting to its value before they are saved: Mono's provider writes an empty
        /// value for a setting that was not set, and reads that back instead of the default.
        /// </summary>
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e)
        {
            foreach (System.Configuration.SettingsProperty property in this.Properties)
            {
                this[property.Name] = this[property.Name];
            }
        }
    }
}
