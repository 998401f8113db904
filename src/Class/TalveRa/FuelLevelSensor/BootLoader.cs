using System;

namespace TelsaRia.Class.TalveRa.FuelLevelSensor
{
    /// <summary>
    /// A firmware update: the state the boot loader page's worker is in, and the blocks of the
    /// firmware file, one a line, taken in order.
    /// </summary>
    public class BootLoader
    {
        public enum Status
        {
            Restart,
            Wait55,
            WaitBoot,
            Wait55Ok,
            WaitA7Ok,
            WaitA9Ok,
            StartUpdate,
            Stop,
            Successfully
        }

        public Status WriteStatus = Status.Stop;
        public int ResendTimes;

        private string[] blocks = new string[0];
        // How many blocks have been taken.
        private int index;

        public void SetData(string text)
        {
            blocks = text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            index = 0;
        }

        public bool IsNextData
        {
            get { return index < blocks.Length; }
        }

        public string GetNextData
        {
            get { return blocks[index++]; }
        }

        /// <summary>
        /// True when the block just taken was the first.
        /// </summary>
        public bool IsFirst
        {
            get { return index == 1; }
        }

        /// <summary>
        /// The share of the blocks taken, from 0 to 100.
        /// </summary>
        public int CurrentIndex
        {
            get { return blocks.Length == 0 ? 0 : index * 100 / blocks.Length; }
        }

        public void ResetIndex()
        {
            index = 0;
        }
    }
}
