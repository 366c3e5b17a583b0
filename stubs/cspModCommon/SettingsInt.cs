// Replacement for cspModCommon's integer settings: kept for the user in the registry under
// HKEY_CURRENT_USER\Software\cspModCommon (mono keeps it in a file under ~/.mono/registry).
// An unset value reads 0.
using Microsoft.Win32;

namespace cspModCommon
{
    public static class SettingsInt
    {
        const string KeyName = @"Software\cspModCommon";

        public static int WebSignMonitorNumber
        {
            get { return Get(nameof(WebSignMonitorNumber)); }
            set { Set(nameof(WebSignMonitorNumber), value); }
        }

        static int Get(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName))
            {
                return (int)(key?.GetValue(name) ?? 0);
            }
        }

        static void Set(string name, int value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName))
            {
                key.SetValue(name, value, RegistryValueKind.DWord);
            }
        }
    }
}
