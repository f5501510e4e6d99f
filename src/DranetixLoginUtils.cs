/*
 * Fetches a URL and hands the response text to a callback, and provides DES string encryption
 * helpers. PostHttp picks one of two transports from the static UseCoroutine flag. One is a
 * coroutine on the main application object that polls an HttpWWW request each frame. The other is
 * a new thread using System.Net.WebClient, and its callback runs on that worker thread rather than
 * Unity's main thread. Both paths report failure through the same callback as a JSON object with
 * "error" and "error_description" fields instead of throwing. EncryptDES and DecryptDES must be
 * given the same 8-character key, which ToDES can produce from any string.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using SimpleJSON;
using System.Collections;
using UnityEngine;
using System.Threading;
using Network;
using UnityEngine.Networking;

public class DranetixLoginUtils
{
    /// <summary>
    ///     POST请求
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callback"></param>
    public static void PostHttp(string url, Action<string> callback)
    {
        // UseCoroutine is read on every call, so changing it affects only later requests.
        if (UseCoroutine)
        {
            // The coroutine needs MainApplication.Instance to exist as its host, and the callback
            // then runs on the main thread.
            MainApplication.Instance.StartCoroutine(Post_Http(url, callback));
            return;
        }
        // Thread.Start accepts a single object, so the URL and callback travel together as a
        // KeyValuePair that ThreadCallback unpacks.
        new Thread(ThreadCallback).Start(new KeyValuePair<string, Action<string>>(url, callback));
    }

    static void ThreadCallback(object obj)
    {
        var kv = (KeyValuePair<string, Action<string>>)obj;
        // UnityWebRequest may only be used on the main thread; this thread uses System.Net.
        byte[] data = null;
        string error = null;
        using (var client = new System.Net.WebClient())
        {
            // Only WebException is turned into an error message here; any other exception from the
            // download is not caught.
            try { data = client.DownloadData(kv.Key); }
            catch (System.Net.WebException e) { error = e.Message; }
        }
        // On success the raw bytes are decoded as UTF-8 before reaching the callback.
        if (string.IsNullOrEmpty(error))
            kv.Value(Encoding.UTF8.GetString(data));
        else
        {
            // The error object always carries "404" as its code, whatever the cause, with the
            // exception message as the description.
            var n = new JSONClass();
            n.Add("error", new JSONData("404"));
            n.Add("error_description", new JSONData(error));
            kv.Value(n.ToString());
        }
    }

    private static IEnumerator Post_Http(string url, Action<string> onSuc)
    {
        // The request is polled once per frame until isDone, then its error and bytes are read
        // exactly as the thread path reads its own.
        HttpWWW petition = HttpWWW.CreateWWWMethod(url);
        while (!petition.isDone) yield return null;
        if (string.IsNullOrEmpty(petition.error))
            onSuc(Encoding.UTF8.GetString(petition.bytes));
        else
        {
            var n = new JSONClass();
            n.Add("error", new JSONData("404"));
            n.Add("error_description", new JSONData(petition.error));
            onSuc(n.ToString());
        }
    }

    /// <summary>
    /// Default true selects the coroutine path in PostHttp.
    /// </summary>
    public static  bool UseCoroutine = true;

    //DES加密：
    public static string EncryptDES(string encryptString, string encryptKey)
    {
        // The key's ASCII bytes must be exactly 8 long, because DES rejects any other key or IV
        // size; ToDES yields such a key.
        using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
        {
            byte[] key = System.Text.Encoding.ASCII.GetBytes(encryptKey);
            // The IV is the same bytes as the key, so decryption only needs the key string to
            // rebuild both.
            byte[] iv = System.Text.Encoding.ASCII.GetBytes(encryptKey);
            byte[] byteEncrypt = System.Text.Encoding.UTF8.GetBytes(encryptString);
            // CBC with the provider's default PKCS7 padding, which DecryptDES relies on by leaving
            // mode and padding at their defaults.
            des.Mode = CipherMode.CBC;
            des.Key = key;
            des.IV = iv;
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(byteEncrypt, 0, byteEncrypt.Length);
                    // FlushFinalBlock writes the padded last block, so the stream holds the whole
                    // ciphertext before it is read. For example, "hi" is 2 bytes, padded to one
                    // 8-byte block, and becomes 12 Base64 characters.
                    cs.FlushFinalBlock();
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }
    }

    /// <summary> 
    /// DES 解密 
    /// </summary> 
    /// <param name="decryptString">待解密的字符串</param> 
    /// <param name="decryptKey">解密密钥,要求为8位,和加密密钥相同</param> 
    /// <returns>解密成功返回解密后的字符串，失败返源串</returns> 
    public static string DecryptDES(string decryptString, string decryptKey)
    {
        // Any failure, such as bad Base64, a key of the wrong length or bad padding, falls through
        // to the catch and returns the input unchanged.
        try
        {
            byte[] bytesIn = Convert.FromBase64String(decryptString);
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                des.Key = System.Text.Encoding.ASCII.GetBytes(decryptKey);
                des.IV = System.Text.Encoding.ASCII.GetBytes(decryptKey);
                MemoryStream mStream = new MemoryStream();
                using (CryptoStream cStream = new CryptoStream(mStream, des.CreateDecryptor(),
                    CryptoStreamMode.Write))
                {
                    cStream.Write(bytesIn, 0, bytesIn.Length);
                    // Flushing the final block strips the padding. MemoryStream.ToArray still
                    // works after the crypto stream closes it.
                    cStream.FlushFinalBlock();
                    cStream.Close();
                }
                string returnStr = Encoding.UTF8.GetString(mStream.ToArray());
                mStream.Close();
                return returnStr;
            }
        }
        catch
        {
            // Callers cannot tell a failed decrypt from a string that was never encrypted.
            return decryptString;
        }
    }

    /// <summary>
    /// A string of 8 characters or fewer is lowercased and padded with 'a', so "Key" becomes
    /// "keyaaaaa". A longer one is cut to its first 8 characters without lowercasing, so
    /// "ABCDEFGHIJ" becomes "ABCDEFGH".
    /// </summary>
    public static string ToDES(string str)
    {
        if (str.Length <= 8)
        {
            str = str.ToLower().PadRight(8, 'a');
            return str;
        }
        else
        {
            str = str.Remove(8);
            return str;
        }
    }
}
