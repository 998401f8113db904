using System;
using System.IO;

namespace TelsaRia.Class.TalveRa
{
    public static class Config
    {
        /// <summary>
        /// The program's own files, such as favicon.ico, ship beside the exe.
        /// </summary>
        public static string GetIconPath(string name, string ext)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + "." + ext);
        }
    }
}
