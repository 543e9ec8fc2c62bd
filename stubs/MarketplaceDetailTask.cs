// Stand-in for Microsoft.Phone.Tasks.MarketplaceDetailTask, the phone's store page, which no
// package serves: Show() prints the page it would open, with the app's id.
using System;

namespace Microsoft.Phone.Tasks
{
    /// <summary>
    /// Opens the marketplace page of an app
    /// </summary>
    public class MarketplaceDetailTask
    {
        /// <summary>
        /// The app's id in the marketplace
        /// </summary>
        public string ContentIdentifier { get; set; }

        /// <summary>
        /// Prints the marketplace page it would open
        /// </summary>
        public void Show()
        {
            Console.WriteLine("Marketplace: details page of app {0}", ContentIdentifier);
        }
    }
}
