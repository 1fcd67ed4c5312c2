using System;
using System.Security.Cryptography;
using System.Text;

// Reads the remote config's transport encoding: Base64 of AES-256 (ECB, PKCS7) over UTF8 JSON.
public class XmlSaver
{
	static byte[] key = Encoding.UTF8.GetBytes("k3Vq8ZpL2mXw9RtB6nYc4HdJ7sFa1GeU");

	public static string Decrypt(string text)
	{
		Aes aes = Aes.Create();
		aes.Key = key;
		byte[] plain = aes.DecryptEcb(Convert.FromBase64String(text), PaddingMode.PKCS7);
		return Encoding.UTF8.GetString(plain);
	}
}
