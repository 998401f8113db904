using System;

namespace TelsaRia.Class.TalveRa
{
    /// <summary>
    /// The login handshake's state and its deadline.
    /// </summary>
    public class Setup
    {
        public enum Status
        {
            Null,
            Login,
            LoginSuccessfully
        }

        public const int WaitLoginSeconds = 3;

        public Status WriteStatus = Status.Null;
        private DateTime loginDeadline = DateTime.MinValue;

        public void SetWaitLoginTimeOut()
        {
            loginDeadline = DateTime.Now.AddSeconds(WaitLoginSeconds);
        }

        public bool IsTimeOut()
        {
            return DateTime.Now > loginDeadline;
        }
    }
}
