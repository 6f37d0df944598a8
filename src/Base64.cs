/*
 * Converts strings to and from Base64 text through their UTF-8 bytes.
 */
using UnityEngine;
using System.Text;

public class Base64
{
	public static string EncodeBase64(string source)
	{
		Encoding encode = Encoding.UTF8;
		string result;
		byte[] bytes = encode.GetBytes(source);
		try
		{
			result = System.Convert.ToBase64String(bytes);
		}
		catch
		{
			result = source;
		}
		return result;
	}

	public static string DecodeBase64(string result)
	{
		string decode = string.Empty;
		Encoding encode = Encoding.UTF8;
		// This conversion sits outside the try, so malformed Base64 throws to the caller instead
		// of being returned unchanged.
		byte[] bytes = System.Convert.FromBase64String(result);
		try
		{
			decode = encode.GetString(bytes);
		}
		catch
		{
			decode = result;
		}
		return decode;
	}
}
