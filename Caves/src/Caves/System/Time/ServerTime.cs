using System;

namespace Caves.System.Time
{
    public class ServerTime
    {
        public static ServerTime I { get { return _instance ?? (_instance = new ServerTime()); } set { _instance = value; } }
        private static ServerTime _instance;

        private DateTime _endDate;
        private DateTime _loginDate;
        private DateTime _saveLoginDate;

        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        public DateTime loginDate 
        {
            set
            {
                _loginDate = value;
                // Pairs the server's login time with the device UTC time at arrival; their
                // difference is the clock offset.
                _saveLoginDate = DateTime.UtcNow;
            }
        }

        public int SecondsLeft
        {
            get
            {
                var now = DateTime.UtcNow;
                // Example: the server reports login at T, the device reads T+30 s, and the end is
                // at T+3600 s; at device time T+630 s this gives 3000. Fractions truncate toward
                // zero.
                TimeSpan diff = EndDate + (_saveLoginDate - _loginDate) - now;
                return (int)diff.TotalSeconds;
            }
        }
    }
}
