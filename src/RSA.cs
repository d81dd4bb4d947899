/*
 * Wraps RSACryptoServiceProvider: CreateKeys exports a fresh key pair as XML, Encoding encrypts
 * UTF-8 text with the public key to Base64, and Decoding reverses that with the private key.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public class RSA : MonoBehaviour
{
	//生成秘钥
	public static void CreateKeys(out string publicKey, out string privateKey)
	{
		var rsa = new RSACryptoServiceProvider();
		publicKey = rsa.ToXmlString(false);
		privateKey = rsa.ToXmlString(true);
	}

	//加密
	public static string Encoding(string data, string publicKey)
	{
		var rsa = new RSACryptoServiceProvider();
		rsa.FromXmlString(publicKey); //导入公钥，进行加密
		
		var byteToEncryption = System.Text.Encoding.UTF8.GetBytes(data);
		// Passing false selects PKCS#1 v1.5 padding, which Decrypt must match, and it limits each
		// call's plaintext to less than the key size in bytes.
		var encryption = rsa.Encrypt(byteToEncryption, false);
		
		return Convert.ToBase64String(encryption);
	}

	//解密
	public static string Decoding(string data, string privateKey)
	{
		var rsa = new RSACryptoServiceProvider();
		rsa.FromXmlString(privateKey);  //导入私钥，进行解密
		
		var byteToDecoding = Convert.FromBase64String(data);
		var decoding = rsa.Decrypt(byteToDecoding, false); 
		
		return System.Text.Encoding.UTF8.GetString(decoding);
	}
}
