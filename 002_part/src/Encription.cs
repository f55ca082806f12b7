using System.Security.Cryptography;
using System.Text;

public static class Encription {

	// MD5 of the UTF-8 bytes, as 32 lowercase hex characters.
	public static string Md5Sum(string strToEncrypt)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt));
		StringBuilder hex = new StringBuilder(32);
		foreach (byte b in hash)
			hex.Append(b.ToString("x2"));
		return hex.ToString();
	}
}
