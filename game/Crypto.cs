/*
 * Encrypts and decrypts strings with TripleDES, using a key made by hashing one fixed phrase with
 * MD5. Both methods derive the same key, so text returned by Encrypt can be passed back to
 * Decrypt. The ciphertext is carried as Base64 text.
 */
using System;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
 
public class Crypto
{
    public static string Encrypt(string toEncrypt)
    {
        byte[] Results;
 
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // The MD5 digest is 16 bytes, which TripleDES takes as a two-part key; Decrypt has to
        // derive it the same way or its output will not match.
        byte[] key = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes("YOUR_ENCRYPTION_KEY"));
        md5.Clear();
 
       
        byte[] DataToEncrypt = UTF8Encoding.UTF8.GetBytes(toEncrypt);

        TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();

        TDESAlgorithm.Key = key;
        // Padding is PKCS7 on 8-byte blocks, so a 5-byte string becomes 8 cipher bytes and 12
        // Base64 characters, and an empty string still yields one full block.
        TDESAlgorithm.Mode = CipherMode.ECB;
        TDESAlgorithm.Padding = PaddingMode.PKCS7;

        ICryptoTransform Encryptor = TDESAlgorithm.CreateEncryptor();
        Results = Encryptor.TransformFinalBlock(DataToEncrypt, 0, DataToEncrypt.Length);

        TDESAlgorithm.Clear();
 
        return Convert.ToBase64String(Results, 0, Results.Length);
    }
 
    public static string Decrypt(string cipherString)
    {
        byte[] Results;
 
        // Text that is not valid Base64 throws FormatException here, before any key is made.
        byte[] DataToDecrypt = Convert.FromBase64String(cipherString);
        
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] key = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes("YOUR_ENCRYPTION_KEY"));
        md5.Clear();
       
        TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();
       
        TDESAlgorithm.Key = key;
        TDESAlgorithm.Mode = CipherMode.ECB;
        TDESAlgorithm.Padding = PaddingMode.PKCS7;

        ICryptoTransform Decryptor = TDESAlgorithm.CreateDecryptor();
        // Padding is checked at this step, so a different key or altered input can throw
        // CryptographicException.
        Results = Decryptor.TransformFinalBlock(DataToDecrypt, 0, DataToDecrypt.Length);

        TDESAlgorithm.Clear();
 
        return UTF8Encoding.UTF8.GetString(Results);
    }
}
