/*
 * Shows a modal Loading form that other code can close. startLoading blocks in ShowDialog until
 * stopLoading closes the shared loadingForm, then disposes it; both methods swallow any exception.
 */
using ScenarioBuilder.Forms;
using System.Windows.Forms;


namespace ScenarioBuilder.Utils
{
    class LoadThread
    {
        public static Loading loadingForm;
        public static void startLoading()
        {
            try
            {

                loadingForm = new Loading();
                loadingForm.StartPosition = FormStartPosition.CenterParent;
                loadingForm.ShowDialog();
                loadingForm.Dispose();

            }
            catch { }
        }
        public static void stopLoading()
        {
            try
            {
                if (loadingForm != null) loadingForm.Close();
            }
            catch { }
        }
    }
}
