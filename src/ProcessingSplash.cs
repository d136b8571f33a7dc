namespace DataAcquisition
{
    /// <summary>
    /// Wait form shown while a run is processed.
    /// </summary>
    public class ProcessingSplash : DevExpress.XtraWaitForm.WaitForm
    {
        public ProcessingSplash()
        {
            this.Text = "Processing";
        }
    }
}
