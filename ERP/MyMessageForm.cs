/*
 * Shows alerts titled Information, Successful or Failure with one OK button that only closes them;
 * Show returns at once, so code after a call runs before the user presses OK.
 */
using Android.App;

namespace ERP
{
    /// <summary>
    /// Alerts the user closes with OK.
    /// </summary>
    public class MyMessageForm
    {
        public void Information_Message(Activity activity, string message) => Show(activity, "Information", message);
        public void Succesfull_Message(Activity activity, string message) => Show(activity, "Successful", message);
        public void Failure_Message(Activity activity, string message) => Show(activity, "Failure", message);

        private void Show(Activity activity, string title, string message)
        {
            new AlertDialog.Builder(activity)
                .SetTitle(title)
                .SetMessage(message)
                .SetPositiveButton("OK", (s, e) => { })
                .Show();
        }
    }
}
