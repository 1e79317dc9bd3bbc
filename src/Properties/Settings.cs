namespace VncGuiApp.Properties {
    
    
    internal sealed partial class Settings {
        
        /// <summary>
        /// Mono writes a setting that was never assigned back empty, so each one is assigned first.
        /// </summary>
        public override void Save() {
            foreach (global::System.Configuration.SettingsProperty property in this.Properties) {
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }
    }
}
