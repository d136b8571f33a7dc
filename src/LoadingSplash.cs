namespace DataAcquisition
{
    /// <summary>
    /// Splash screen shown while the main window loads.
    /// </summary>
    public class LoadingSplash : DevExpress.XtraSplashScreen.SplashScreen
    {
        public LoadingSplash()
        {
            this.Text = "Loading";
        }
    }
}
