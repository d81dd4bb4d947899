/*
 * Triple DES string encryption that takes UTF-8 text and returns Base64 ciphertext, with the key
 * string fitted to 24 bytes and the same bytes used as both key and IV.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

public class TripleDes {
	
	public static string Encrypt(string val, string key)
	{
		byte[] FixKey = keyLengthComplement(key);
		TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();
		byte[] StrData= Encoding.UTF8.GetBytes(val);
		MemoryStream Memory = new MemoryStream();
		CryptoStream Encrypt = new CryptoStream(Memory, DES.CreateEncryptor(FixKey, FixKey), CryptoStreamMode.Write);
		Encrypt.Write(StrData, 0, StrData.Length);
		// Writes the padded final block into the memory stream, and without it the output would be
		// incomplete.
		Encrypt.FlushFinalBlock();
		return Convert.ToBase64String(Memory.ToArray());
	}
	
	public static string Decrypt(string val, string key)
	{
		byte[] FixKey = keyLengthComplement(key);
		TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();
		byte[] StrData = Convert.FromBase64String(val);
		MemoryStream Memory = new MemoryStream();
		CryptoStream Decrypt = new CryptoStream(Memory, DES.CreateDecryptor(FixKey, FixKey), CryptoStreamMode.Write);
		Decrypt.Write(StrData, 0, StrData.Length);
		Decrypt.FlushFinalBlock();
		return Encoding.UTF8.GetString(Memory.ToArray());
	}
	
	private static byte[] keyLengthComplement(string originalKey)
	{
		byte[] keyByte = System.Text.Encoding.UTF8.GetBytes (originalKey);
		byte[] FixKey = new byte[24];
		for(int i = 0; i < 24; i++){
			// A key shorter than 24 UTF-8 bytes is zero-padded and a longer one is truncated, so a
			// 10-byte key gets 14 zero bytes.
			FixKey[i] = i < keyByte.Length ? keyByte[i] : (byte)0;
		} 
		return FixKey;
	}
	
}
