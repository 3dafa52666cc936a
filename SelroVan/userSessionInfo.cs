using System;

namespace SelroVan
{
    /// <summary>
    /// Session record stored as JSON in the session file: the sid claim, the local login time and
    /// the timeout in minutes used to expire it.
    /// </summary>
    public class userSessionInfo
    {
        public string sessionId { get; set; }

        public DateTime initialLoginDate { get; set; }

        public int timeoutMinutes { get; set; }
               
        public userSessionInfo(string sessionId, DateTime initialLoginDate, int timeoutMinutes)
        {
            this.sessionId = sessionId;
            this.initialLoginDate = initialLoginDate;
            this.timeoutMinutes = timeoutMinutes;
        }
    }
}
