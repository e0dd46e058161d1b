using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class DES {
    public static string Decode(string str, string key) {
        string decryptStr = string.Empty;
        byte[] keys = Encoding.Unicode.GetBytes(key);
        byte[] EncryptBytes = Convert.FromBase64String(str);
        DESCryptoServiceProvider provider = new DESCryptoServiceProvider();//创建加密对象
        MemoryStream mStream = new MemoryStream();//创建内存流对象

        CryptoStream cStream = new CryptoStream(mStream, provider.CreateDecryptor(keys, keys), CryptoStreamMode.Write);

        cStream.Write(EncryptBytes, 0, EncryptBytes.Length);
        cStream.FlushFinalBlock();
        decryptStr = Encoding.Unicode.GetString(mStream.ToArray());
        return decryptStr;
    }

    public static string Encode(string str, string key) {
        DESCryptoServiceProvider provider = new DESCryptoServiceProvider();//创建加密对象
        byte[] keys = Encoding.Unicode.GetBytes(key);
        byte[] Data = Encoding.Unicode.GetBytes(str);
        MemoryStream mStream = new MemoryStream();//创建内存流对象

        CryptoStream cStream = new CryptoStream(mStream, provider.CreateEncryptor(keys, keys), CryptoStreamMode.Write);

        cStream.Write(Data, 0, Data.Length);
        cStream.FlushFinalBlock();
        return Convert.ToBase64String(mStream.ToArray());
    }

    public static string GetSubString(string string_0, int int_0, string string_1) {
        return GetSubString(string_0, 0, int_0, string_1);
    }

    public static string GetSubString(string string_0, int int_0, int int_1, string string_1) {
        char[] chars = Encoding.UTF8.GetChars(Encoding.UTF8.GetBytes(string_0));
        foreach (char ch in chars) {
            if (ch > 0x800 && ch < 0x4e00 || ch > 0xac00 && ch < 0xd7a3) {
                if (int_0 < string_0.Length) {
                    return string_0.Substring(int_0, (int_1 + int_0) > string_0.Length ? (string_0.Length - int_0) : int_1);
                }
                return string.Empty;
            }
        }
        if (int_1 < 0) {
            return string_0;
        }
        byte[] bytes = Encoding.Default.GetBytes(string_0);
        if (bytes.Length <= int_0) {
            return string_0;
        }
        int length = bytes.Length;
        if (bytes.Length <= (int_0 + int_1)) {
            int_1 = bytes.Length - int_0;
            string_1 = string.Empty;
        } else {
            length = int_1 + int_0;
        }
        int num2 = int_1;
        int[] numArray = new int[int_1];
        byte[] buffer = null;
        int num4 = 0;
        for (int i = int_0; i < length; i++) {
            if (bytes[i] > 0x7f) {
                num4++;
                if (num4 == 3) {
                    num4 = 1;
                }
            } else {
                num4 = 0;
            }
            numArray[i - int_0] = num4;
        }
        if ((bytes[length - 1] > 0x7f) && (numArray[int_1 - 1] == 1) && (length < bytes.Length)) {
            num2 = int_1 + 1;
        }
        buffer = new byte[num2];
        Array.Copy(bytes, int_0, buffer, 0, num2);
        return (Encoding.Default.GetString(buffer) + string_1);
    }
}
