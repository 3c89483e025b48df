/*
 * Event arguments carrying a text message for an ad that failed to load.
 */
using System;

namespace GoogleMobileAds.Api {
  public class AdFailedToLoadEventArgs : EventArgs {

    public string Message {
      get;
      set;
    }
  }
}
