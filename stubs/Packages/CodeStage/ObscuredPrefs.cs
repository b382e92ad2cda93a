// Stand-in for the anti-cheat package's ObscuredPrefs: stores through PlayerPrefs under the same key, unencoded.
using System;
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static bool GetBool(string key, bool defaultValue = false)
        {
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public static long GetLong(string key, long defaultValue = 0)
        {
            return PlayerPrefs.HasKey(key) ? long.Parse(PlayerPrefs.GetString(key), CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetLong(string key, long value)
        {
            PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static Vector3 GetVector3(string key)
        {
            float[] v = GetFloats(key);
            return v == null ? Vector3.zero : new Vector3(v[0], v[1], v[2]);
        }

        public static void SetVector3(string key, Vector3 value)
        {
            SetFloats(key, value.x, value.y, value.z);
        }

        public static Quaternion GetQuaternion(string key)
        {
            float[] v = GetFloats(key);
            return v == null ? Quaternion.identity : new Quaternion(v[0], v[1], v[2], v[3]);
        }

        public static void SetQuaternion(string key, Quaternion value)
        {
            SetFloats(key, value.x, value.y, value.z, value.w);
        }

        private static float[] GetFloats(string key)
        {
            if (!PlayerPrefs.HasKey(key))
                return null;
            return Array.ConvertAll(PlayerPrefs.GetString(key).Split('|'), s => float.Parse(s, CultureInfo.InvariantCulture));
        }

        private static void SetFloats(string key, params float[] values)
        {
            PlayerPrefs.SetString(key, string.Join("|", Array.ConvertAll(values, v => v.ToString("R", CultureInfo.InvariantCulture))));
        }
    }
}
