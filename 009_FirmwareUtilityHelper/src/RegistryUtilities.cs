/*
 * Recursively copies a registry key's values and subkeys to another key under the same parent,
 * keeping each value's kind and leaving environment variable references unexpanded.
 */
using System;
using Microsoft.Win32;

namespace FirmwareUtilityHelper
{
    public class RegistryUtilities
    {
        /// <summary>
        /// The destination is created or opened before the source is read, so it exists even if the
        /// copy then fails. Values with the same names are overwritten and other existing ones
        /// remain. The method returns true; failures arrive as exceptions.
        /// </summary>
        public static bool CopyKey(RegistryKey parentKey, string keyNameToCopy, string newKeyName)
        {
            //Create new key
            RegistryKey destinationKey = parentKey.CreateSubKey(newKeyName);

            //Open the sourceKey we are copying from
            RegistryKey sourceKey = parentKey.OpenSubKey(keyNameToCopy);

            RecurseCopyKey(sourceKey, destinationKey);

            return true;
        }

        private static void RecurseCopyKey(RegistryKey sourceKey, RegistryKey destinationKey)
        {
            //copy all the values
            foreach (String valueName in sourceKey.GetValueNames())
            {
                // DoNotExpandEnvironmentNames keeps expandable string data as stored, so
                // %SystemRoot% stays literal in the copy.
                Object objValue = sourceKey.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                RegistryValueKind valKind = sourceKey.GetValueKind(valueName);
                destinationKey.SetValue(valueName, objValue, valKind);
            }

            //For Each subKey
            //Create a new subKey on destinationKey
            //Call myself
            foreach (String subKeyName in sourceKey.GetSubKeyNames())
            {
                // Opened read-only, which is enough because the source is only read.
                RegistryKey sourceSubkey = sourceKey.OpenSubKey(subKeyName);
                RegistryKey destSubKey = destinationKey.CreateSubKey(subKeyName);
                //Call myself
                RecurseCopyKey(sourceSubkey, destSubKey);
            }
        }
    }
}
