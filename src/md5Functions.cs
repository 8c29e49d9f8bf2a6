using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Signs the statistics that DMController sends, as the statistics server checks them.
/// </summary>
public class md5Functions {

	/// <summary>
	/// The MD5 of the text's UTF-8 bytes, as 32 lowercase hex digits.
	/// </summary>
	public static string Md5Sum(string strToEncrypt) {
		byte[] hashBytes = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(strToEncrypt));
		StringBuilder hashString = new StringBuilder();
		foreach (byte b in hashBytes) {
			hashString.Append(b.ToString("x2"));
		}
		return hashString.ToString();
	}
}
