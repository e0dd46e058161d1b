/*
 * Static string helpers. Encode and Decode run DES over the UTF-16 (Encoding.Unicode) bytes of a
 * string and carry the ciphertext as Base64. GetSubString shortens a string to a given length and
 * adds a suffix when it cuts.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class DES {
    public static string Decode(string str, string key) {
        string decryptStr = string.Empty;
        // The UTF-16 bytes of the key serve as both key and IV, so the 8-byte DES size needs a
        // 4-character key.
        byte[] keys = Encoding.Unicode.GetBytes(key);
        byte[] EncryptBytes = Convert.FromBase64String(str);
        DESCryptoServiceProvider provider = new DESCryptoServiceProvider();//创建加密对象
        MemoryStream mStream = new MemoryStream();//创建内存流对象

        CryptoStream cStream = new CryptoStream(mStream, provider.CreateDecryptor(keys, keys), CryptoStreamMode.Write);

        cStream.Write(EncryptBytes, 0, EncryptBytes.Length);
        // FlushFinalBlock processes the last block and removes its padding before the stream is
        // read.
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

    public static string GetSubString(string str, int length, string suffix) {
        return GetSubString(str, 0, length, suffix);
    }

    public static string GetSubString(string str, int start, int length, string suffix) {
        // If any character lies inside either of the two open ranges tested below, the cut is made
        // by characters; otherwise it is made by bytes.
        char[] chars = Encoding.UTF8.GetChars(Encoding.UTF8.GetBytes(str));
        foreach (char ch in chars) {
            if (ch > 0x800 && ch < 0x4e00 || ch > 0xac00 && ch < 0xd7a3) {
                if (start < str.Length) {
                    // The length is clamped to the end of the string; for example, length 10 from
                    // start 2 of a 5-character string takes 3 characters.
                    return str.Substring(start, (length + start) > str.Length ? (str.Length - start) : length);
                }
                return string.Empty;
            }
        }
        if (length < 0) {
            return str;
        }
        byte[] bytes = Encoding.Default.GetBytes(str);
        if (bytes.Length <= start) {
            return str;
        }
        int end = bytes.Length;
        // When the range reaches the end of the bytes, the rest is returned without the suffix.
        if (bytes.Length <= (start + length)) {
            length = bytes.Length - start;
            suffix = string.Empty;
        } else {
            end = length + start;
        }
        int copyLength = length;
        int[] runPos = new int[length];
        int pos = 0;
        // runPos marks bytes above 0x7f as alternating 1 and 2 within a run, treating them as
        // two-byte pairs, and ASCII bytes reset it to 0.
        for (int i = start; i < end; i++) {
            if (bytes[i] > 0x7f) {
                pos++;
                if (pos == 3) {
                    pos = 1;
                }
            } else {
                pos = 0;
            }
            runPos[i - start] = pos;
        }
        // If the cut ends on the first byte of a pair, one more byte is copied. For example, bytes
        // 0x41 0x90 0x91 0x42 with length 2 give runPos 0,1, so three bytes are kept before the
        // suffix.
        if ((bytes[end - 1] > 0x7f) && (runPos[length - 1] == 1) && (end < bytes.Length)) {
            copyLength = length + 1;
        }
        byte[] buffer = new byte[copyLength];
        Array.Copy(bytes, start, buffer, 0, copyLength);
        return (Encoding.Default.GetString(buffer) + suffix);
    }
}
