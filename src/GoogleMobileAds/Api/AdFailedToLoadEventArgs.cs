using System;
namespace GoogleMobileAds.Api
{
    
    /// <summary>
    /// Event data carrying the message of a failed ad load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        // Summary:
        //     Gets the message
        //
        // Value:
        //     The message.
        public String Message { get; set; }

        
    }
}
