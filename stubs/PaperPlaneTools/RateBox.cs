// Stand-in for the RateBox rate-us dialog, a third-party plug-in that is not on these machines:
// it presents the dialog by writing its title, message and both buttons to the log.
using UnityEngine;

namespace PaperPlaneTools
{
    public class RateBox
    {
        public static RateBox Instance { get; } = new RateBox();

        public void Show(string title, string message, string rateButtonTitle, string postponeButtonTitle)
        {
            Debug.Log("[RateBox] " + title + ": " + message + " [" + rateButtonTitle + "] [" + postponeButtonTitle + "]");
        }
    }
}
