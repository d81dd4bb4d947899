using Xunit;

// The key exchange that session auth rests on, called as LayerTitle and LayerConnection call it.
public class SessionCryptoTests
{
	[Fact]
	public void HashKeyExchangeAndTripleDesRoundTrip()
	{
		string publicKey, privateKey;
		global::RSA.CreateKeys(out publicKey, out privateKey);
		Assert.Contains("<Modulus>", publicKey);
		Assert.DoesNotContain("<D>", publicKey);
		Assert.Contains("<D>", privateKey);

		// session/create: the server encrypts the session's hash key with the client's public key.
		string sent = global::RSA.Encoding("hashkey-0123456789", publicKey);
		Assert.Equal("hashkey-0123456789", global::RSA.Decoding(sent, privateKey));

		// session/auth and the "data" payloads: TripleDES under that hash key.
		string json = "{\"platform_id\":\"2\",\"device_id\":\"abc\"}";
		string encrypted = TripleDes.Encrypt(json, "hashkey-0123456789");
		Assert.NotEqual(json, encrypted);
		Assert.Equal(json, TripleDes.Decrypt(encrypted, "hashkey-0123456789"));
	}
}
