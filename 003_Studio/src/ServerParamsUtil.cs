using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Seals the battle parameters that a result request sends, so that the server can tell them from
/// values typed in by hand: AES with a key made from the client's login salt.
/// </summary>
public class ServerParamsUtil
{
	/// <param name="useBase64">True gives Base64 text; false gives hex.</param>
	public static string Encrypt(string text, bool useBase64)
	{
		using (Aes aes = Aes.Create())
		{
			byte[] key = SHA256.HashData(Encoding.UTF8.GetBytes(ServerDef.simLoginDigestSalt));
			aes.Key = key;
			aes.IV = MD5.HashData(key);
			byte[] plain = Encoding.UTF8.GetBytes(text ?? string.Empty);
			byte[] sealedBytes = aes.EncryptCbc(plain, aes.IV);
			return useBase64 ? Convert.ToBase64String(sealedBytes) : Convert.ToHexString(sealedBytes);
		}
	}
}
