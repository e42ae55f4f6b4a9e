/*
 * Reads and writes registry values and subkeys below a key the caller supplies, or below
 * HKEY_LOCAL_MACHINE\SOFTWARE for Read, through one lazily created instance. Each method opens the
 * subkey itself and disposes it before returning.
 */
using System;
using System.Collections;
using Microsoft.Win32;

namespace Retail.Util
{
    public class RegistryUtil
    {
        public static RegistryUtil Instance
        {
            get
            {
                if (RegistryUtil.m_RegistryUtil == null)
                    RegistryUtil.m_RegistryUtil = new RegistryUtil();
                return RegistryUtil.m_RegistryUtil;
            }
        }
        private static RegistryUtil m_RegistryUtil = null;
        private RegistryUtil()
        {
        }
        /// <summary>
        /// Opens subKey read-only and copies every value name and value into a Hashtable. The
        /// unnamed default value, when it is set, appears under an empty-string key. An empty
        /// subKey or a missing key gives null, not an empty table.
        /// </summary>
        public Hashtable ReadValues(RegistryKey key, string subKey)
        {
            try
            {
                if (string.IsNullOrEmpty(subKey)) return null;
                Hashtable ht = new Hashtable();
                using RegistryKey rkey = key.OpenSubKey(subKey, false);
                if (rkey == null) return null;

                string[] valuenames = rkey.GetValueNames();

                for (int i = 0; i < valuenames.Length; i++)
                {
                    ht.Add(valuenames[i].ToString(), rkey.GetValue(valuenames[i].ToString()));
                }
                return ht;
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Returns only the names of the immediate child keys, or null for an empty or missing
        /// subKey.
        /// </summary>
        public string[] ReadKeys(RegistryKey key, string subKey)
        {
            try
            {
                if (string.IsNullOrEmpty(subKey)) return null;
                using RegistryKey rkey = key.OpenSubKey(subKey, false);
                
                if(rkey == null) return null;

                return rkey.GetSubKeyNames();
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Reads a string value from HKEY_LOCAL_MACHINE\SOFTWARE\folderName. It returns null when
        /// the key or value is missing or when the value is not a string.
        /// </summary>
        public string Read(string folderName, string KeyName)
        {
            using RegistryKey rsg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\" + folderName);
            
            if (rsg == null) return null;

            try
            {
                return (string)rsg.GetValue(KeyName.ToUpper());
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Writes each Hashtable entry as a registry value, replacing any value with the same name;
        /// the Hashtable keys must be strings. Returns false without creating anything when subKey
        /// does not exist.
        /// </summary>
        public bool WriteValue(RegistryKey key, string subKey, Hashtable htValue)
        {
            try
            {
                if (string.IsNullOrEmpty(subKey)) return false;
                using RegistryKey rkey = key.OpenSubKey(subKey, true);

                if (rkey == null) return false;

                foreach (string keyholder in htValue.Keys)
                {
                    rkey.SetValue(keyholder, htValue[keyholder]);
                }

                return true;
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// CreateSubKey opens a child that already exists or creates it, so repeating a name is
        /// harmless; each returned key is closed at once.
        /// </summary>
        public bool WriteKey(RegistryKey key, string subKey, string[] Values)
        {
            try
            {
                if (string.IsNullOrEmpty(subKey)) return false;
                using RegistryKey rkey = key.OpenSubKey(subKey, true);

                if (rkey == null) return false;

                for (int i = 0; i < Values.Length; i++)
                {
                    rkey.CreateSubKey(Values[i].ToString()).Close();
                }

                return true;

            }
            catch 
            {
                throw;
            }
        }
    }
}
