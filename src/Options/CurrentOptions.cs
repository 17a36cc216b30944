/*
 * Singleton that reads and writes two user options in a registry key under the current user. The
 * key is opened or created once, when the class is first used, and stays open for every later read
 * or write.
 */
using System;
using Microsoft.Win32;

namespace ImageEditor.Options
{
    internal class CurrentOptions
    {
        private static CurrentOptions _instance = new CurrentOptions();

        private RegistryKey _key;

        private CurrentOptions()
        {
            _key = Registry.CurrentUser.CreateSubKey(@"Software\IXDEVIO\Basic Image Editor");
        }

        public static CurrentOptions Instance
        {
            get { return _instance; }
        }

        public bool UseDefaultTextValuesFile
        {
            get
            {
                // A missing value defaults to "True". Any string other than "false", in any case,
                // counts as true, and a stored value that is not a string counts as false.
                var value = _key.GetValue("UseDefaultTextValues", true.ToString()) as string;
                return value != null && value.ToLower() != false.ToString().ToLower();
            }
            set
            {
                _key.SetValue("UseDefaultTextValues", value);
            }
        }

        public string TextValuesFile
        {
            // A missing value reads as an empty string.
            get { return (_key.GetValue("TextValuesFile") ?? String.Empty) as string; }
            set { _key.SetValue("TextValuesFile", value); }
        }
    }
}
