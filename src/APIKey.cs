/*
 * Keeps the API key encrypted with AES and decrypts it from resources each time it is read. A
 * packed encryption key string holds the IV and key as two Base64 parts joined by ';';
 * CreateNewEncryptionKey builds it, and UnpackEncryptionKey splits it for both EncryptApiKey and
 * DecryptApiKey. Text encrypted with one packed string decrypts only with that same string.
 * Encrypted values are Base64 of the ciphertext of the key's ASCII bytes.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Windows;

using Newtonsoft.Json;

using TorroRen.Properties;



namespace TorroRen
{
    public static class APIKey
    {
        public static string ApiAuthKey
        {
            get
            {
                // Decryption runs on every read of the property. In デモ mode the ApiKey_Demo
                // resource is decrypted instead of ApiKey, and both use the same
                // Resources.EncryptionKey.
                return DecryptApiKey(((実行環境情報.動作モード == 動作モード.デモ)?Resources.ApiKey_Demo:Resources.ApiKey), Resources.EncryptionKey);
            }
        }


        public static string CreateNewEncryptionKey()
        {
            using(var accessor=Aes.Create())
            {
                accessor.GenerateIV();
                accessor.GenerateKey();

                var base64ivstring=Convert.ToBase64String(accessor.IV);     // 暗号初期化ベクトルをBase64文字列化
                var base64keystring = Convert.ToBase64String(accessor.Key); // 暗号キーをBase64文字列化

                // The IV comes first and the key second, and UnpackEncryptionKey reads them in
                // that order.
                return $"{base64ivstring};{base64keystring}";
            }
        }


        /// <summary>
        ///  暗号初期化ベクトルと暗号キーを取り出す
        /// </summary>
        /// <param name="ivKey"></param>
        /// <returns></returns>
        public static (byte[] iv, byte[] key) UnpackEncryptionKey(string ivKey)
        {
            // Only the first two parts are used. A string with no ';' gives a one-element array,
            // so reading tmp[1] throws IndexOutOfRangeException.
            var tmp=ivKey.Split(new []{';'});
            return (Convert.FromBase64String(tmp[0]), Convert.FromBase64String(tmp[1]));
        }


        public static string EncryptApiKey(string plainApiKey, string ivKey)
        {
            var (iv,key)=UnpackEncryptionKey(ivKey);

            using(var accessor=Aes.Create())
            {
                accessor.IV = iv;
                accessor.Key = key;

                using(var transform=accessor.CreateEncryptor(key,iv))
                {
                    using(var stm=new MemoryStream())
                    {
                        using (var cryptoStream = new CryptoStream(stm, transform, CryptoStreamMode.Write))
                        {
                            // Disposing the writer closes the CryptoStream, which writes the final
                            // padded block, so the writer must be disposed before the buffer is
                            // read.
                            using(var sw=new StreamWriter(cryptoStream,System.Text.Encoding.ASCII))
                            {
                                sw.Write(plainApiKey);
                            }
                        }
                        stm.Close();
                        // MemoryStream.ToArray still returns the contents after Close, so the full
                        // ciphertext is returned.
                        return Convert.ToBase64String(stm.ToArray());
                    }
                }
            }
        }


        public static string DecryptApiKey(string encApiKey, string ivKey)
        {
            var (iv, key) = UnpackEncryptionKey(ivKey);

            using(var accessor=Aes.Create())
            {
                accessor.IV = iv;
                accessor.Key = key;

                using(var transform=accessor.CreateDecryptor(key,iv))
                {
                    // Base64 decoding happens before any reading, so a malformed encApiKey throws
                    // FormatException here.
                    using(var stm=new MemoryStream(Convert.FromBase64String(encApiKey)))
                    {
                        using(var cryptoStream=new CryptoStream(stm,transform,CryptoStreamMode.Read))
                        {
                            using(var sr=new StreamReader(cryptoStream,System.Text.Encoding.ASCII))
                            {
                                return sr.ReadToEnd();
                            }
                        }
                    }
                }
            }
        }
    }
}
