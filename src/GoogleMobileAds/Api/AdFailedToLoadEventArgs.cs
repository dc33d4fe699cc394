/*
 * Event data carrying the message text for a failed ad load.
 */
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs: EventArgs
    {
		public string Message { get; set; }
    }
}
