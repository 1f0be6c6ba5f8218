/*
 * Computes MD5 and SHA1 digests of a string through ASP.NET's FormsAuthentication helper, which
 * returns them as uppercase hexadecimal text. The two methods differ only in the algorithm name
 * they pass.
 */
using System.Web.Security;

namespace BuildSQL
{
    class Hashs
    {
        /// <summary>  
        /// 计算字符串MD5值  
        /// </summary>  
        /// <param name="plainStr">明文</param>  
        public static string MD5(string plainStr)
        {
            string cryptStr = FormsAuthentication.HashPasswordForStoringInConfigFile(plainStr, "MD5");
            return cryptStr;
        }

        public static string SHA1(string plainStr)
        {
            string cryptStr = FormsAuthentication.HashPasswordForStoringInConfigFile(plainStr, "SHA1");

            return cryptStr;
        }
    }
}
