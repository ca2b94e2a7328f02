/*
 * Turns strings into Base64 AES ciphertext and back, using ECB mode, PKCS7 padding and a key taken
 * from the UTF-8 bytes of a fixed string.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Xml.Serialization;

public class DataEncryptor : MonoBehaviour
{
    /// <summary>
    /// Encrypt and Decrypt build the key, mode and padding the same way, so each one undoes the
    /// other. Changing any of them makes previously saved ciphertext unreadable.
    /// </summary>
    public static string Encrypt(string toEncrypt)
    {
        byte[] keyArray = System.Text.UTF8Encoding.UTF8.GetBytes("YOUR_32_BYTE_AES_KEY_PLACEHOLDER");
        // 256-AES key
        byte[] toEncryptArray = System.Text.UTF8Encoding.UTF8.GetBytes(toEncrypt);
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
        ICryptoTransform cTransform = rDel.CreateEncryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    public static string Decrypt(string toDecrypt)
    {
        byte[] keyArray = System.Text.UTF8Encoding.UTF8.GetBytes("YOUR_32_BYTE_AES_KEY_PLACEHOLDER");
        // AES-256 key
        byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
        ICryptoTransform cTransform = rDel.CreateDecryptor();
        // Ciphertext made with a different key or padding makes TransformFinalBlock throw
        // CryptographicException.
        byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
        return System.Text.UTF8Encoding.UTF8.GetString(resultArray);
    }
}
