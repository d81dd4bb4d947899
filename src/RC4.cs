/*
 * RC4 stream cipher over strings whose chars hold byte values. The key schedule permutes a
 * 256-entry box from the password, then each data char is XORed with the next keystream byte. XOR
 * undoes itself, so Decrypt simply reruns Encrypt with the same password. pack first turns a hex
 * password into such a byte string.
 */
using System.Text;
using System;

public class RC4
{
	private static int ord(char ch){
		// A char below 256 maps to its own code, and any other char maps to the first byte of its
		// UTF-8 encoding.
		if (ch < 256) {
			return ch;
		}
		byte[] bt = Encoding.UTF8.GetBytes(ch + string.Empty);
		return bt[0];
	}
	
	private static char chr(int i){
		byte[] bt = new byte[1];
		bt [0] = (byte)i;
		char[] ch = Encoding.UTF8.GetString (bt).ToCharArray ();
		return ch [0];
	}

	private static string pack(string packtype, string datastring){
		int dl = datastring.Length;
		// Rounds up to whole bytes, so three hex digits give two bytes, with the last one padded
		// with '0': "abc" becomes 0xab, 0xc0.
		int bl = dl / 2 + dl % 2;
		int i, bc;

		byte[] bt = new byte[bl];
		char[] cb = new char[2];

		for (i = bc = 0; i < dl; i += 2) {
			cb[0] = datastring[i];
			if (dl - i == 1){
				cb[1] = '0';
			}
			else {
				cb[1] = datastring[i + 1];
			}
			string cw = new string(cb, 0, 2);
			try {
				// A non-hex pair throws after bc has already advanced, so its byte stays zero.
				bt[bc++] = Byte.Parse(cw, System.Globalization.NumberStyles.HexNumber);
			}
			catch {
			}
		}

		return new string(Array.ConvertAll(bt, b => (char)b));
	}

	public static string bin2hex(string bindata){
		int i;

		byte[] bydata = Encoding.UTF8.GetBytes (bindata);
		string hexdata = string.Empty;
		for (i = 0; i < bydata.Length; i++) {
			hexdata += bydata[i].ToString("x2");
		}

		return hexdata;
	}
	
	public static string Encrypt(string pwd, string data, bool ispwdHex){
		int a, i, j, t;

		if (ispwdHex) {
			pwd = pack("H*", pwd);
		}

		int pwd_length = pwd.Length;
		int data_length = data.Length;

		int[] key = new int[256];
		int[] box = new int[256];
		byte[] cipher = new byte[data.Length];

		for (i = 0; i < 256; i++) {
			key[i] = ord(pwd[i % pwd_length]);
			box[i] = i;
		}
		for (j = i = 0; i < 256; i++) {
			j = (j + box[i] + key[i]) % 256;
			t = box[i];
			box[i] = box[j];
			box[j] = t;
		}
		
		int off = 0;
		j = off;
		i = off;
		for (a = 0; a < data_length; a++) {
			i = (i+1) % 256;
			j = (j+ box[i]) % 256;
			t = box[i];
			box[i] = box[j];
			box[j] = t;
			
			t = box[(box[i] + box[j]) % 256];
			cipher[a] = (byte)(ord(data[a]) ^ t);
		}
		return new string(Array.ConvertAll(cipher, b => (char)b));
	}

	public static string Decrypt(string pwd, string data, bool ispwdHex){
		return Encrypt(pwd, data, ispwdHex);
	}
	
}
