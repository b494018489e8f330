/*
 * Stores login credentials and a server address in a local binary file, with each field encrypted
 * by DES and then Base64-encoded. Login attempts are checked against that file or, when it is
 * absent, against a built-in pair. SaveUserPassword writes the file that CheckUserPwd and
 * GetServerIP read back, and those reads go through UserInfoBinder so that only UserInfo can be
 * rebuilt. Two static helpers also offer a reversible character scrambling that is unrelated to
 * the stored file.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;

namespace PRISATRO.EVAC.Client
{
    public class UserLoinInfo
    {
        private static string encryptKey = "XXXX";//密钥
        /// <summary>
        /// This is a relative path, so it resolves against the process's current directory; all
        /// three instance methods share it.
        /// </summary>
        public static string savePath = "LoginUserInfo.data";

        //检查用户名密码是否正确
        public bool CheckUserPwd(string user, string password)
        {
            try
            {
                BinaryFormatter bin = new BinaryFormatter();//文件操作
                bin.Binder = new UserInfoBinder();
                //如果文件是存在的     判断数据
                if (File.Exists(savePath))
                {
                    using (Stream file = new FileStream(savePath, System.IO.FileMode.Open))
                    {
                        UserInfo info = (UserInfo)bin.Deserialize(file);
                        string currentUser = Decrypt(info.UserName);
                        string currentPassword = Decrypt(info.Password);
                        // The supplied name is compared with a fixed literal and the password with
                        // the decrypted stored one; both must match.
                        if (user != "Admin" || password != currentPassword)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // Without a saved file, only the built-in name and password pair is accepted.
                    if (password != "123456" || user != "Admin")
                    {
                        return false;
                    }
                    else
                    { return true; }
                }
            }
            catch (Exception)
            {
                // Any failure, such as a corrupt file or bad Base64 or padding, counts as a
                // rejected login.
                return false;
            }
        }


        /// <summary>
        /// 保存用户名与密码以及ip地址
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="ip"></param>
        public void SaveUserPassword(string user, string password, string ip)
        {
            BinaryFormatter bin = new BinaryFormatter();//文件操作
            UserInfo info = new UserInfo();
            info.Password = Encrypt(password);
            info.UserName = Encrypt(user);
            info.ServerIP = Encrypt(ip);
            // FileMode.Create replaces any existing file, so each save overwrites the previous
            // credentials and address.
            Stream file = new FileStream(savePath, System.IO.FileMode.Create);
            bin.Serialize(file, info);
            file.Close();
        }

        public string GetServerIP()
        {
            try
            {
                BinaryFormatter bin = new BinaryFormatter();//文件操作
                bin.Binder = new UserInfoBinder();
                using (Stream file = new FileStream(savePath, System.IO.FileMode.Open))
                {
                    UserInfo info = (UserInfo)bin.Deserialize(file);
                    string ip = Decrypt(info.ServerIP);
                    return ip;
                }
            }
            catch (Exception)
            {
                // A missing or unreadable file yields null rather than an exception.
                return null;
            }
        }

        /// <summary>
        /// Turns each UTF-16 character into two characters, so the output is twice as long. The
        /// first output character has high byte 0x4E and a mix of nibbles; the second has high byte
        /// 0x4F and the remaining nibbles. Null passes through unchanged.
        /// </summary>
        public static string CipherText(string proclaimText)
        {
            if (proclaimText == null)
                return proclaimText;

            byte[] proclaimBytes = Encoding.BigEndianUnicode.GetBytes(proclaimText);
            int proclaimBytesLenth = proclaimBytes.Length;

            byte[] targetBytes = new byte[proclaimBytesLenth * 2];
            for (int i = 0; i < proclaimBytesLenth; i += 2)
            {
                var fh = proclaimBytes[i] & 0xf0;
                var fl = proclaimBytes[i] & 0xf;

                fh >>= 4;
                fl <<= 4;

                var sh = proclaimBytes[i + 1] & 0xf0;
                var sl = proclaimBytes[i + 1] & 0xf;

                sh |= fh;
                sl |= fl;

                // Example: 'A' is bytes 00 41, which gives sh 0x40 and sl 0x01, so the output
                // characters are U+4E40 and U+4F01.
                targetBytes[i * 2] = 0x4e;
                targetBytes[i * 2 + 1] = Convert.ToByte(sh);

                targetBytes[(i + 1) * 2] = 0x4f;
                targetBytes[(i + 1) * 2 + 1] = Convert.ToByte(sl);
            }

            return Encoding.BigEndianUnicode.GetString(targetBytes, 0, targetBytes.Length);
        }

        /// <summary>
        /// Inverse of CipherText: it reads only the second byte of each output character and
        /// rebuilds the original high and low bytes from their nibbles.
        /// </summary>
        public static string DoProclaimText(string CipherText)
        {
            if (CipherText == null)
                return CipherText;

            byte[] buffer = Encoding.BigEndianUnicode.GetBytes(CipherText);
            int length = buffer.Length;
            byte[] b = new byte[length / 2];
            for (int i = 0; i < length; i += 4)
            {
                byte sh = buffer[i + 1];
                byte sl = buffer[i + 3];
                int fh = (sh & 0xf) << 4;
                int fl = sh & 0xf0;

                int th = sl & 0xf;
                int tl = (sl & 0xf0) >> 4;

                // Continuing the example, sh 0x40 and sl 0x01 give back bytes 00 and 41.
                b[i / 2] = Convert.ToByte(fh | tl);
                b[i / 2 + 1] = Convert.ToByte(fl | th);
            }
            return Encoding.BigEndianUnicode.GetString(b, 0, b.Length);
        }

        ///<summary>
        ///加密
        ///</summary>
        ///<param name="str">要加密的字符</param>
        public static string Encrypt(string str)//加密字符串
        {
            var des = new System.Security.Cryptography.DESCryptoServiceProvider();

            // The key string encoded as UTF-16 takes two bytes per character, giving the eight
            // bytes DES needs; the same bytes are also passed as the IV.
            byte[] key = System.Text.Encoding.Unicode.GetBytes(encryptKey);
            byte[] bys = System.Text.Encoding.Unicode.GetBytes(str);

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(key, key), CryptoStreamMode.Write);
            cs.Write(bys, 0, bys.Length);
            cs.FlushFinalBlock();

            // Base64 keeps the ciphertext a printable string for storage in UserInfo.
            return Convert.ToBase64String(ms.ToArray());
        }

        /// <summary>
        /// 解密字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Decrypt(string str)//解密字符串
        {
            var des = new System.Security.Cryptography.DESCryptoServiceProvider();

            byte[] key = System.Text.Encoding.Unicode.GetBytes(encryptKey);
            byte[] bys = Convert.FromBase64String(str);

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(key, key), CryptoStreamMode.Write);
            cs.Write(bys, 0, bys.Length);
            // Must mirror Encrypt, with the same key and IV, Base64 in and UTF-16 out; corrupt
            // input makes the final block fail its padding check and throw.
            cs.FlushFinalBlock();
            return Encoding.Unicode.GetString(ms.ToArray());
        }


    }

    /// <summary>
    /// 只允许反序列化 UserInfo
    /// </summary>
    internal sealed class UserInfoBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Only the exact full type name of UserInfo binds; any other type in the stream raises
            // SerializationException.
            if (typeName == typeof(UserInfo).FullName)
            {
                return typeof(UserInfo);
            }
            throw new SerializationException("不允许的类型: " + typeName);
        }
    }

    /// <summary>
    /// BinaryFormatter requires this attribute; each property holds Base64 DES ciphertext as
    /// written by SaveUserPassword.
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ServerIP { get; set; }
    }

}
