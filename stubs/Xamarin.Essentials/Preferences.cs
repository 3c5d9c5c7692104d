// Stand-in for Xamarin.Essentials' Preferences (the served package only throws off a device): only the
// Get/Set overloads that RennoRix calls, kept as JSON in a file in the local application data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly object lc_Lock = new object();

        private static string lc_FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "xamarin.essentials.preferences.json");

        public static string Get(string u_Key, string u_DefaultValue) => Read().TryGetValue(u_Key, out string rlc_Value) ? rlc_Value : u_DefaultValue;

        public static bool Get(string u_Key, bool u_DefaultValue) => Read().TryGetValue(u_Key, out string rlc_Value) ? bool.Parse(rlc_Value) : u_DefaultValue;

        public static void Set(string u_Key, string u_Value) => Write(u_Key, u_Value);

        public static void Set(string u_Key, bool u_Value) => Write(u_Key, u_Value.ToString());

        /// <summary>
        /// Each Get and Set rereads the whole file, so a file that is not valid JSON makes every
        /// call throw; Android's store has no such file.
        /// </summary>
        private static Dictionary<string, string> Read()
        {
            lock (lc_Lock)
                return File.Exists(lc_FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(lc_FilePath)) : new Dictionary<string, string>();
        }

        private static void Write(string u_Key, string u_Value)
        {
            lock (lc_Lock)
            {
                Dictionary<string, string> rlc_Values = Read();
                rlc_Values[u_Key] = u_Value;
                File.WriteAllText(lc_FilePath, JsonSerializer.Serialize(rlc_Values));
            }
        }
    }
}
